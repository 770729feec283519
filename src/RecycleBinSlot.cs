/*
 * Drop target that throws away whatever serve item is being dragged, after notifying listeners of
 * the desk the item came from.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RecycleBinSlot : MonoBehaviour, IDropHandler
{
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
    #region Events
    public void OnDrop(PointerEventData eventData)
    {
        if (ServeItem.itemBeingDragged != null)
        {
            AudioManager.Play("sfxInGameRecycleBin");
            ServeItem item = ServeItem.itemBeingDragged.GetComponent<ServeItem>();
            // The desk position is reported before recycling, while the item's data is still
            // readable.
            EventManager.ServeItemDeskMethod(item._deskPosition);
            item.Recycle();
        }
        else
        {
            // A drop with nothing dragged only logs a message and changes nothing.
            Debug.Log("No Item Detected");
        }
    }
    #endregion
}
