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
        if (FoodSlot._foodBeingDragged != null && (int)FoodSlot._foodBeingDragged._itemType - 4 < ItemManager.Instance._serveItems.Length)
        {
            AudioManager.Play("sfxIngameDropFood");
            // Food types are offset by 4 from serve items, so _itemType 5 spawns _serveItems[1].
            int foodId = (int)FoodSlot._foodBeingDragged._itemType;
            FoodSlot._foodBeingDragged.Recycle();
            // Cleared so a later drop cannot reuse the recycled food.
            FoodSlot._foodBeingDragged = null;

            ServeDesk.Instance.SpawnServeItem(_slotId, foodId - 4);
        }
    }
    #endregion
}
