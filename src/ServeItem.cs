using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A pizza on a desk. Toppings are dropped on it while it is raw; it is dragged to the oven, the recycle
/// bin or a customer, and goes back to where it was when no target takes it.
/// </summary>
public class ServeItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    /// <summary>
    /// The pizza being dragged, or null.
    /// </summary>
    public static GameObject itemBeingDragged;

    public int _deskPosition;
    public bool _cooked;
    public bool _cooking;
    public Transform _oven;

    // One entry per TOPPING_FOOD_ITEM, 1 when that topping is on, like an order's _toppings.
    public int[] _toppings;
    public Image[] _toppingImages;
    public Sprite[] _cookedToppingSprites;
    public GameObject _box;

    Vector3 startPosition;
    Transform startParent;

    void OnDisable()
    {
        // A pizza recycled while dragged gets no end of the drag.
        if (itemBeingDragged == gameObject)
            itemBeingDragged = null;
    }

    public void SetUp(int desk)
    {
        _deskPosition = desk;
        _cooked = false;
        _cooking = false;
        _oven = null;
        _toppings = new int[_toppingImages.Length];
        for (int i = 0; i < _toppingImages.Length; i++)
        {
            _toppingImages[i].sprite = ItemManager.Instance._foodSprites[i + 6];
            _toppingImages[i].enabled = false;
        }
        _box.SetActive(false);
        GetComponent<Image>().raycastTarget = true;
    }

    public void ShowBox()
    {
        _box.SetActive(true);
    }

    public void SetCookedToppingImage()
    {
        for (int i = 0; i < _toppingImages.Length; i++)
        {
            _toppingImages[i].sprite = _cookedToppingSprites[i];
        }
    }

    #region Events
    public void OnDrop(PointerEventData eventData)
    {
        if (ToppingSlot._toppingBeingDragged == null || _cooked || _cooking)
            return;

        AudioManager.Play("sfxIngameDropFood");
        TOPPING_FOOD_ITEM topping = ToppingSlot._toppingBeingDragged._toppingType;
        _toppings[(int)topping] = 1;
        _toppingImages[(int)topping].enabled = true;
        ToppingSlot._toppingBeingDragged.Recycle();
        // Cleared so a later drop cannot reuse the recycled topping.
        ToppingSlot._toppingBeingDragged = null;

        if (topping == TOPPING_FOOD_ITEM.TOMATO_SAUCE)
            EventManager.UpdateActionMethod(ACTION_TYPE.ADD_TOMATO_SAUCE);
        else if (topping == TOPPING_FOOD_ITEM.PEPPERONI)
            EventManager.UpdateActionMethod(ACTION_TYPE.ADD_PEPPERONI);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Play("sfxIngameGrabFood");
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        transform.SetParent(ItemManager.Instance._dragContainer);
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 dragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        dragPos.z = transform.position.z;
        transform.position = dragPos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;

        // Still in the drag container means no target took it.
        if (transform.parent == ItemManager.Instance._dragContainer)
        {
            AudioManager.Play("sfxIngameReturnItem");
            transform.SetParent(startParent);
            transform.position = startPosition;
            GetComponent<Image>().raycastTarget = true;
        }
    }
    #endregion
}
