using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A picture in a customer's order bubble, and the place where the customer takes what is served.
/// </summary>
public class ItemRequest : MonoBehaviour, IDropHandler
{
    public int _slotId;
    public Image _image;
    public Image[] _toppingImages;

    public void SetUpEnableToppingImage(int[] toppings)
    {
        for (int i = 0; i < _toppingImages.Length; i++)
        {
            _toppingImages[i].enabled = toppings[i] > 0;
        }
    }

    public void SetUpDrinkItemImage(FOOD_TYPE drink)
    {
        _image.sprite = ItemManager.Instance._foodSprites[(int)drink];
    }

    /// <summary>
    /// Takes a baked pizza that carries every ordered topping, or the ordered drink. Anything else
    /// makes the customer angry once and goes back.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        FoodItemRequest request = GetComponentInParent<FoodItemRequest>();

        if (ServeItem.itemBeingDragged != null)
        {
            ServeItem item = ServeItem.itemBeingDragged.GetComponent<ServeItem>();
            if (request._base != FOOD_TYPE.NONE && item._cooked && HasToppings(item._toppings, request._toppings))
            {
                AudioManager.Play("sfxIngameDropFood");
                request.PrimaryRequestServed();
                item.Recycle();
                EventManager.UpdateActionMethod(ACTION_TYPE.FOOD_SERVED);
                request.CheckRequest();
                return;
            }
        }
        else if (FoodSlot._foodBeingDragged != null && FoodSlot._foodBeingDragged._itemType == request._drinkItem)
        {
            AudioManager.Play("sfxIngameDropFood");
            request.SecondaryRequestServed();
            FoodSlot._foodBeingDragged.Recycle();
            // Cleared so the slot counts the serving as taken.
            FoodSlot._foodBeingDragged = null;
            request.CheckRequest();
            return;
        }

        EventManager.CustomerServedFalseMethod(request._slotId);
        EventManager.PlayCustomerAnimationMethod(request._slotId, CUSTOMER_ANIMATION.ANGRY_ONCE);
    }

    bool HasToppings(int[] toppings, int[] ordered)
    {
        for (int i = 0; i < ordered.Length; i++)
        {
            int topping = i < toppings.Length ? toppings[i] : 0;
            if (ordered[i] > 0 && topping == 0)
                return false;
        }
        return true;
    }
}
