/*
 * Holds the serve desk slots and places newly spawned serve items on them. Awake publishes the
 * instance for other scripts to use. Start and each game-start event empty every desk and the drag
 * container. TapPreparePizza fills only the first desk, and only when that desk is empty.
 */
using UnityEngine;

public class ServeDesk : MonoBehaviour
{
    public static ServeDesk Instance;
    public Transform[] _serveDesks;
    public Transform _dragContainer;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        EventManager.onServeItemDeskEvent += EventManager_OnServeItemDeskEvent;
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
    }

    private void OnDisable()
    {
        EventManager.onServeItemDeskEvent -= EventManager_OnServeItemDeskEvent;
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
    }

    private void EventManager_OnGameStartEvent()
    {
        ClearServeDesk();
    }

    void ClearServeDesk()
    {
        int i = 0;
        // recycle all desk items
        for (i = 0; i < _serveDesks.Length; i++)
        {
            // Counts down from the last child, so the loop stays correct if a recycled child
            // leaves its parent.
            for (int k = _serveDesks[i].childCount - 1; k >= 0; k--)
            {
                _serveDesks[i].GetChild(k).Recycle();
            }
        }

        // recycle all dragging item
        for (i = 0; i < _dragContainer.childCount; i++)
        {
            _dragContainer.GetChild(i).Recycle();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        ClearServeDesk();
    }

    private void EventManager_OnServeItemDeskEvent(int id)
    {
    }

    public void TapPreparePizza()
    {
        // An occupied first desk ignores the tap, so it holds at most one item spawned this way.
        if (_serveDesks[0].childCount > 0)
            return;

        SpawnServeItem(0, 0);
        EventManager.UpdateActionMethod(ACTION_TYPE.TAP_PIZZA);
    }

    public void SpawnServeItem(int id, int foodId)
    {
        // foodId indexes the item prefab array, while id picks both the desk and the value given
        // to SetUp.
        ServeItem serve = ItemManager.Instance._serveItems[foodId].Spawn();
        serve.SetUp(id);
        serve.transform.SetParent(_serveDesks[id]);
        // Scale and position are reset after reparenting, so the item sits at the desk's origin at
        // normal size.
        serve.transform.localScale = Vector3.one;
        serve.transform.localPosition = Vector3.zero;
    }
}
