/*
 * Drives one customer through a visit. SetUp picks a type and skin, rolls patience, walks the
 * customer to its slot and raises a request event. Patience counts down only after a finish-order
 * event for the same slot, and each frame sends the remaining time to the UI. A correct-serve
 * event or patience running out plays a face, reports the end of the request, waits one second and
 * walks the customer out to be recycled. Only char06 also alternates between remembering and
 * forgetting while waiting.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using Spine.Unity;

public class CustomerClass : MonoBehaviour 
{
    public SkeletonAnimator _skeletonAnim;
    public Animator _spineAnim;
    public Animator _movementAnim;

    /// <summary>
    /// Identifies this customer in every event, and each handler ignores ids other than this one.
    /// </summary>
    public int _slotId;
    /// <summary>
    /// Remaining patience in seconds, counted down in Update; SetUp overwrites it and _cooldownMax
    /// with the same rolled value.
    /// </summary>
    public float _cooldown = 10.0f;
    public float _cooldownMax;
    public float _forgetTimeMax = 5.0f;
    public float _forgetTime = 5.0f;
    public float _rememberTime = 5.0f;
    public float _rememberTimeMax = 5.0f;
    public bool _canForget;
    public bool _forget;
    private float shortWait = 1.0f;

    public CUSTOMER_TYPE _customerType;
    public Transform _mt;

    public CUSTOMER_STATE _state;
    /// <summary>
    /// Gate for every Update timer: it is cleared on enable and on a correct serve, and set only by
    /// the finish-order event for this slot.
    /// </summary>
    public bool _startWait;

    void Awake ()
    {
        _mt = transform;
    }

    /// <summary>
    /// Handlers are added on enable and removed on disable in matching pairs, so a re-enabled
    /// customer holds each handler once and a disabled one receives no events.
    /// </summary>
    void OnEnable()
    {
        _startWait = false;
        EventManager.onCustomerRequestEvent += EventManager_OnCustomerRequestEvent;
        EventManager.onCustomerServedFalseEvent += EventManager_OnCustomerServedFalseEvent;
        EventManager.onCustomerServedCorrectEvent += EventManager_OnCustomerServedCorrectEvent;
        EventManager.onPlayCustomerAnimationEvent += EventManager_OnPlayCustomerAnimationEvent;
        EventManager.onFinishOrderEvent += EventManager_onFinishOrderEvent;
    }

    void OnDisable()
    {
        EventManager.onCustomerRequestEvent -= EventManager_OnCustomerRequestEvent;
        EventManager.onCustomerServedFalseEvent -= EventManager_OnCustomerServedFalseEvent;
        EventManager.onCustomerServedCorrectEvent -= EventManager_OnCustomerServedCorrectEvent;
        EventManager.onPlayCustomerAnimationEvent -= EventManager_OnPlayCustomerAnimationEvent;
        EventManager.onFinishOrderEvent -= EventManager_onFinishOrderEvent;
    }

    void EventManager_onFinishOrderEvent (int customerID)
    {
        if(_slotId == customerID)
        {
            _startWait = true;
        }
    }

    void EventManager_OnPlayCustomerAnimationEvent(int customerID, CUSTOMER_ANIMATION animType)
    {
        if (customerID == _slotId) 
        {
            switch(animType)
            {
                case CUSTOMER_ANIMATION.HAPPY: 
                    // A happy reaction adds 20% of the starting patience, e.g. 10 s when
                    // _cooldownMax is 50, and nothing caps _cooldown at _cooldownMax.
                    _cooldown += (_cooldownMax * 0.2f);
                    _spineAnim.SetTrigger ("IsHappy"); 
                break;
                case CUSTOMER_ANIMATION.ANGRY: 
                    _spineAnim.SetTrigger ("IsAngry"); 
                break;
                case CUSTOMER_ANIMATION.ANGRY_ONCE: 
                _spineAnim.SetTrigger ("IsAngryOnce"); 
                break;
            }
        }
    }

    void EventManager_OnCustomerServedCorrectEvent(int id)
    {
        if (id == _slotId) 
        {
            StartCoroutine (PerformHappyFace());
            // A correct serve stops the patience timer and the forgetting cycle, and resets both
            // forget timers before the customer exits.
            _startWait = false;
            _canForget = false;
            _forgetTime = _forgetTimeMax;
            _rememberTime = _rememberTimeMax;
        }
    }

    void EventManager_OnCustomerServedFalseEvent(int id)
    {
    }

    void EventManager_OnCustomerRequestEvent(int id)
    {
    }

	public void SetUp(int slot)
	{
		// Random.Range with int arguments excludes its upper bound, so the cast yields enum values
		// 0 to 3.
		_customerType = (CUSTOMER_TYPE)(UnityEngine.Random.Range(0,4));

        if(StageManager.Instance._curStage > 20)
        {
            _customerType = (CUSTOMER_TYPE)(UnityEngine.Random.Range(0,4));
        }

        string skinName = _customerType.ToString ().Replace ('_',' ');
        _forget = false;
        _forgetTime = _forgetTimeMax;
        _rememberTime = _rememberTimeMax;
        // Only char06 runs the forgetting cycle, and every other type clears _canForget.
        if(_customerType == CUSTOMER_TYPE.char06)
        {
            _canForget = true;
        }
        else
        {
            _canForget = false;
        }
        _skeletonAnim.Skeleton.SetSkin (skinName);
        _spineAnim.SetTrigger ("IsIdle");
        // The patience bonus is tool entry 4 at its current upgrade level, added to the random
        // base, e.g. a base of 55 plus a bonus of 5 sets both _cooldown and _cooldownMax to 60.
        int toolsLevel = GameDataManager.Instance._toolsUpgradeLevel [4];
        float patienceBonus = GameContentManager.Instance._toolsDataItems [4]._effectLevels[toolsLevel];
        _cooldownMax = _cooldown = UnityEngine.Random.Range (40f, 80f) + patienceBonus;

        // char06 and char12 replace the first roll with a shorter base of 20 to 40 seconds.
        if (_customerType == CUSTOMER_TYPE.char06 || _customerType == CUSTOMER_TYPE.char12) 
        {
            _cooldownMax = _cooldown = UnityEngine.Random.Range (20f, 40f) + patienceBonus;
        }
        // _slotId must be set before SetMove, which picks its walk target by that index.
        _slotId = slot;
        SetMove ();
	}

    public void SetMove()
    {
        _state = CUSTOMER_STATE.ENTER_POSITION;
        _movementAnim.SetTrigger ("IsWalk");
        _mt.DOMove (CustomerManager.Instance._customerSlotPosition[_slotId].position, 4.0f).OnComplete(OnMoveToOrderPositionComplete);
    }

    void OnMoveToOrderPositionComplete()
    {
        _state = CUSTOMER_STATE.WAITING_ORDER;
        _movementAnim.SetTrigger ("IsIdle");
        OrderFood();
    }

    public void OnBalloHideAnimationComplete()
    {
        
    }

    void OrderFood()
    {
        EventManager.CustomerRequestMethod (_slotId);
    }

    public void SetMoveToExit()
    {
        // Both the happy and the angry coroutine end here, so every exit counts as served.
        StageManager.Instance._customerServed++;
        _state = CUSTOMER_STATE.EXIT_POSITION;
        _movementAnim.SetTrigger ("IsWalk");
        int slot = UnityEngine.Random.Range (0, CustomerManager.Instance._customerSpawnPosition.Length);
        _mt.DOMove (CustomerManager.Instance._customerSpawnPosition[slot].position, 4.0f).OnComplete (OnMoveToExitPositionComplete);
    }

    void OnMoveToExitPositionComplete()
    {
        this.Recycle<CustomerClass>();
    }

    public void OrderRecieve()
    {
        if(_state != CUSTOMER_STATE.WAITING_ORDER)
        {
            return;
        }
    }

    /// <summary>
    /// ANGRY is set before the end-request event so the event carries it, and the one second pause
    /// lets the face play before the walk.
    /// </summary>
    IEnumerator PerformAngryFace()
    {
        _state = CUSTOMER_STATE.ANGRY;
        _spineAnim.SetTrigger ("IsAngry");
        EventManager.CustomerEndRequestMethod (_slotId, _state);
        yield return new WaitForSeconds (1f);
        SetMoveToExit ();
    }

    IEnumerator PerformHappyFace()
    {
        _state = CUSTOMER_STATE.HAPPY;
        _spineAnim.SetTrigger ("IsHappy");
        EventManager.CustomerEndRequestMethod (_slotId, _state);
        yield return new WaitForSeconds (shortWait);
        SetMoveToExit ();
    }

    void Update()
    {
        // Timers pause outside the in-game scene and until waiting has begun.
        if(GameController.CurScene != GAME_SCENE.INGAME)
        {
            return;
        }

        if(!_startWait)
        {
            return;
        }
        // When _cooldown crosses zero the angry coroutine starts once, because the next frame
        // fails this test, but the UI update still goes out that frame with the non-positive
        // value.
        if(_cooldown > 0)
        {
            _cooldown -= Time.deltaTime;
            if(_cooldown <= 0)
            {
                StartCoroutine(PerformAngryFace());
            }
            //CUSTOMER WAIT UI EVENT MANAGER
            EventManager.UpdateCustomerWaitingUIMethod(_slotId, _cooldown, _cooldownMax);
        }

        // Each phase counts down, and when it ends it resets the other phase's timer and announces
        // the new state. With the 5 s defaults the customer forgets from 5 s to 10 s after waiting
        // starts, remembers until 15 s, and so on.
        if(_canForget)
        {
            if(_forget)
            {
                if(_forgetTime > 0)
                {
                    _forgetTime -= Time.deltaTime;
                    if(_forgetTime <= 0 )
                    {
                        _rememberTime = _rememberTimeMax;
                        _forget = false;
                        EventManager.CustomerForgetMethod(_slotId, _forget);
                    }
                }
            }
            else
            {
                if(_rememberTime > 0)
                {
                    _rememberTime -= Time.deltaTime;
                    if(_rememberTime <= 0 )
                    {
                        _forgetTime = _forgetTimeMax;
                        _forget = true;
                        EventManager.CustomerForgetMethod(_slotId, _forget);
                    }
                }
            }
        }
    }
}
