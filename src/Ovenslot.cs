/*
 * Runs a single shared oven that accepts a dropped, unbaked serve item, times its bake, and hands
 * it back as cooked. Dropping onto the slot sets the item's flags and the static busy flag, then
 * resets the timer to zero. The timer restart is what wakes Update, which counts up to the
 * upgrade-derived maximum. At that point Update restores the item's input, swaps its toppings to
 * the cooked look, and raises the food-ready action. A game-start event clears both containers and
 * reloads the bake time from the first tool's upgrade level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Ovenslot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public Transform _oven;
    public Animator _anim;
    /// <summary>
    /// Static, so every Ovenslot shares this flag; while it is true, every slot refuses drops.
    /// </summary>
    public static bool _isCooking = false;
    public GameObject _timerObject;
    public GameObject _cookProgressBar;
    public Image _cookProgressImage;
    public ServeItem _serveItem;
    /// <summary>
    /// Update bakes only while this is below _cookingTimeMax, so a value at or above the maximum
    /// means idle.
    /// </summary>
    public float _cookingTime = 5;
    public float _cookingTimeMax = 5;

    private void Start()
    {
        // Makes the timer start full, so Update stays idle until a drop resets it to zero.
        _cookingTime = _cookingTimeMax;
    }

    private void OnEnable()
    {
        _anim.SetTrigger("triggerIdle");
        EventManager.onGameStartEvent += EventManager_onGameStartEvent;
    }

    private void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_onGameStartEvent;
    }

    private void EventManager_onGameStartEvent()
    {
        _cookProgressBar.SetActive(false);
        int curLevel = GameDataManager.Instance._toolsUpgradeLevel[0];
        // The bake length comes from the first tool's effect table at its current upgrade level.
        _cookingTimeMax = GameContentManager.Instance._toolsDataItems[0]._effectLevels[curLevel];
        _timerObject.SetActive(false);
        for (int i = 0; i < _oven.childCount; i++)
        {
            // Counts upward while recycling, the opposite order to the loop below.
            _oven.GetChild(i).Recycle();
        }
        // A pizza of an earlier stage, baked or baking, leaves the ready place and the oven is free.
        for (int i = ItemManager.Instance._readyToServe.childCount - 1; i >= 0; i--)
        {
            ItemManager.Instance._readyToServe.GetChild(i).Recycle();
        }
        // Clears the shared busy flag, so a bake cut short by a restart cannot block the next
        // drop.
        _isCooking = false;
        _cookingTime = _cookingTimeMax;
    }

    #region DRAG FUNCTION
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
        if (ServeItem.itemBeingDragged != null)
        {
            // Cooked or already-baking items are rejected, so an item is never baked twice or
            // placed in two ovens.
            if (ServeItem.itemBeingDragged.GetComponent<ServeItem>()._cooked)
                return;
            if (ServeItem.itemBeingDragged.GetComponent<ServeItem>()._cooking)
                return;
            if (_isCooking)
                return;

            // OVEN CAN ONLY ALLOW 1 FOOD TO BE COOKED AT A TIME
            _serveItem = ServeItem.itemBeingDragged.GetComponent<ServeItem>();
            // Both flags are set before any move, so a second drop in the same drag already sees
            // the oven as busy.
            _serveItem._cooking = true;
            _isCooking = true;
            if (!_serveItem._cooked)
            {
                _serveItem.transform.SetParent(_oven);
                _serveItem.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
                // Input to the item is turned off while it bakes, and Update turns it back on when
                // the bake ends.
                _serveItem.GetComponent<Image>().raycastTarget = false;
                EventManager.UpdateActionMethod(ACTION_TYPE.DRAG_TO_OVEN);
            }
            _serveItem.transform.SetParent(ItemManager.Instance._readyToServe);
            _serveItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            _serveItem._oven = _oven;
            _cookProgressBar.SetActive(true);
            // Setting the timer to zero is what starts the bake in Update.
            _cookingTime = 0;
            _anim.SetTrigger("triggerCooking");
            _timerObject.SetActive(false);
        }

    }
    #endregion

    private void Update()
    {
        if (GameController.CurScene != GAME_SCENE.INGAME)
            return;

        // With the maximum at 5 and a deltaTime of 0.02, this branch runs 250 frames; at 2.5
        // seconds the bar fills to 0.5.
        if (_cookingTime < _cookingTimeMax)
        {
            _cookingTime += Time.deltaTime;
            _cookProgressImage.fillAmount = _cookingTime / _cookingTimeMax;
            if (_cookingTime >= _cookingTimeMax)
            {
                // Pins the bar at full, since the last step can overshoot past the maximum.
                _cookProgressImage.fillAmount = 1.0f;
                _isCooking = false;
                _timerObject.SetActive(true);
                _serveItem.transform.SetParent(_oven);
                _serveItem.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
                _serveItem.GetComponent<Image>().raycastTarget = true;
                _serveItem.ShowBox();
                _anim.SetTrigger("triggerIdle");
                _serveItem.SetCookedToppingImage();
                _serveItem._cooked = true;
                AudioManager.Play("sfxCookTimerEnd");
                AudioManager.Play("sfxIngameCookFinish");
                _serveItem.transform.SetParent(ItemManager.Instance._readyToServe);
                _serveItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                EventManager.UpdateActionMethod(ACTION_TYPE.FOOD_READY);
                _cookProgressBar.SetActive(false);
            }
        }
    }
}
