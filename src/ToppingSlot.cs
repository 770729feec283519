/*
 * Lets the player drag a topping out of a slot. A pooled ToppingItem is spawned at the slot and
 * follows the pointer. On release it is recycled, unless a drop target has taken it by reparenting
 * it out of the drag container.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;


public class ToppingSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public TOPPING_FOOD_ITEM _toppingItemType;
    public FOOD_TYPE _foodType = FOOD_TYPE.BASE_PIZZA_2;
    /// <summary>
    /// Static and shared by every slot, so drop targets can reach the item in flight.
    /// </summary>
    public static ToppingItem _toppingBeingDragged;
    private Vector3 startPosition;
    private Transform startParent;

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Play("sfxIngameGrabFood");
        _toppingBeingDragged = ObjectPoolExtensions.Spawn<ToppingItem>(ItemManager.Instance._toppingItem, transform.position);
        _toppingBeingDragged.SetUp(_foodType, _toppingItemType);
        _toppingBeingDragged.transform.parent = ItemManager.Instance._dragContainer;
        startPosition = transform.position;
        // Recorded after reparenting, so it holds the drag container. OnEndDrag treats any other
        // parent as a successful drop.
        startParent = _toppingBeingDragged.transform.parent;
        // Stops the slot's own image from blocking raycasts during the drag, so targets under the
        // pointer can receive the drop.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 dragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Keeps the item's depth, so only x and y follow the pointer.
        dragPos.z = _toppingBeingDragged.transform.position.z;
        _toppingBeingDragged.transform.position = dragPos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<Image>().raycastTarget = true;

        if (_toppingBeingDragged != null && _toppingBeingDragged.transform.parent == startParent)
        {
            AudioManager.Play("sfxIngameReturnItem");
            _toppingBeingDragged.transform.position = startPosition;
            _toppingBeingDragged.Recycle();
            _toppingBeingDragged = null;
        }
    }
}
