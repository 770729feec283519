using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ServeSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public int _slotId;
    public GameObject item
    {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public void PlayFoilRipped()
    {
        AudioManager.Play("sfxTinFoilRipped");
    }

    #region Events
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Only food that has a serve item makes a base; a drink goes back to its station.
        if (FoodSlot._foodBeingDragged != null && FoodSlot._foodBeingDragged._itemType - FOOD_TYPE.BASE_PIZZA < ItemManager.Instance._serveItems.Length)
        {
            AudioManager.Play("sfxIngameDropFood");
            // Serve items start at BASE_PIZZA, so _itemType BASE_PIZZA_2 spawns _serveItems[1].
            int foodId = (int)FoodSlot._foodBeingDragged._itemType;
            FoodSlot._foodBeingDragged.Recycle();
            // Cleared so a later drop cannot reuse the recycled food.
            FoodSlot._foodBeingDragged = null;

            ServeDesk.Instance.SpawnServeItem(_slotId, foodId - (int)FOOD_TYPE.BASE_PIZZA);
        }
    }
    #endregion
}
