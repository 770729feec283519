/*
 * Runs one cooking station as a COOK_TYPE state machine that Update advances only during the
 * in-game scene. The sequence is IDLE, COOKING_START for 1 s, COOKING for _cookTimeMax seconds
 * while the gauge fills, COOKING_PROGRESS for 1 s, and then COOKING_FINISH. Cooking can start only
 * from IDLE with no servings left, and finishing refills _soupCount. While finished, the player
 * drags pooled FoodItem copies out through the static _foodBeingDragged. A drag whose reference is
 * null at its end counts as taken and uses up a serving, and the last serving returns the slot to
 * IDLE. Game start jumps straight to COOKING_FINISH with full servings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public enum COOK_TYPE
{
	IDLE,
	COOKING_START,
	COOKING,
	COOKING_PROGRESS,
	COOKING_FINISH
}

public class FoodSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

	public COOK_TYPE _cookPhase;

	public FOOD_TYPE _foodType = FOOD_TYPE.BASE_PIZZA;

	/// <summary>
	/// _cookTime counts seconds inside the current phase and restarts at each transition; game
	/// start reloads _cookTimeMax from GameContentManager._toolPrice[0].
	/// </summary>
	public float _cookTime, _cookTimeMax = 5;

	public float _soupCount = 5, _soupMax = 5, _minYpos, _maxYpos = -100, _t;

	/// <summary>
	/// Static, so all slots share a single drag at a time.
	/// </summary>
	public static FoodItem _foodBeingDragged;
	Vector3 startPosition;
	Transform startParent;
	Vector3 dragPos;
	public bool _grabFood;

	public Animator _anim;

	public GameObject _cookTimeImage;
	public Image _cookTimeGauge;

	public void Awake()
	{

		_cookTimeImage.SetActive(false);
		_cookTimeGauge.fillAmount = 0;
	}

	void OnEnable()
	{
		EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
	}

	void OnDisable()
	{
		EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
	}

	void EventManager_OnGameStartEvent()
	{
		_cookTimeImage.SetActive(false);
		_cookTimeGauge.fillAmount = 0;
		_cookTime = 0;
		_cookTimeMax = GameContentManager.Instance._toolPrice[0];
		_t = 0;
		_grabFood = false;
		_cookPhase = COOK_TYPE.COOKING_FINISH;
		_anim.SetTrigger("IsFinish");
		_soupCount = _soupMax;
	}

	public void OnCookButtonPressed()
	{

		// A batch can be cooked only once the previous one is used up and the slot is idle.
		if(_soupCount > 0)
		{
			return;
		}

		if(_cookPhase != COOK_TYPE.IDLE)
		{
			return;
		}

		_grabFood = false;
		_cookTime = 0;
		_t = 0;

		_cookTimeImage.SetActive(true);
		_cookTimeGauge.fillAmount = 0;

		AudioManager.Play("sfxIngameNoodleDropIntoPan");

		_cookPhase = COOK_TYPE.COOKING_START;

		_anim.SetTrigger("IsStart");

		AudioManager.Play("sfxIngameCookingLoop");
		AudioManager.Play("sfxCookTimerLoop");

		EventManager.UpdateActionMethod(ACTION_TYPE.TAP_PIZZA);
	}

	public void CookFinished()
	{
		_soupCount = _soupMax;

		_cookPhase = COOK_TYPE.COOKING_FINISH;

		AudioManager.Stop("sfxIngameCookingLoop");
		AudioManager.Stop("sfxCookTimerLoop");

		AudioManager.Play("sfxCookTimerEnd");

		AudioManager.Play("sfxIngameCookFinish");

		EventManager.UpdateActionMethod(ACTION_TYPE.ADD_TOMATO_SAUCE);
	}

	// Update is called once per frame
	public void Update () 
	{
		if(GameController.CurScene != GAME_SCENE.INGAME)
		{
			return;
		}

		// The phase blocks are separate ifs in this order. So COOKING falls into COOKING_PROGRESS
		// and runs its first tick in the same frame, while COOKING_START moves on one frame later.
		// With a _cookTimeMax of 5, a batch takes about 7 s.
		if(_cookPhase == COOK_TYPE.COOKING)
		{
			_cookTime += Time.deltaTime;

			_cookTimeGauge.fillAmount = Mathf.Clamp(_cookTime / _cookTimeMax, 0, _cookTimeMax);

			if(_cookTime >= _cookTimeMax)
			{
				_cookTime = 0;
				_anim.SetTrigger("IsProgress");
				_cookPhase = COOK_TYPE.COOKING_PROGRESS;
			}
		}

		if(_cookPhase == COOK_TYPE.COOKING_START)
		{
			_cookTime += Time.deltaTime;

			if(_cookTime >= 1)
			{
				_cookTime = 0;
				_cookPhase = COOK_TYPE.COOKING;
			}
		}

		if(_cookPhase == COOK_TYPE.COOKING_PROGRESS)
		{
			_cookTime += Time.deltaTime;

			if(_cookTime >= 1)
			{
				// CookFinished leaves _cookTime as it is; COOKING_FINISH does not count time, and
				// OnCookButtonPressed zeroes it.
				CookFinished();
			}
		}
	}

	#region - UNITY API -

	public void OnBeginDrag(PointerEventData eventData)
	{
		if(_cookPhase != COOK_TYPE.COOKING_FINISH)
		{
			return;
		}

		_grabFood = true;

		AudioManager.Play("sfxIngameGrabFood");

		_anim.SetTrigger("IsIdle");

		_foodBeingDragged = ObjectPoolExtensions.Spawn<FoodItem>(ItemManager.Instance._foodItem, transform.position);
		_foodBeingDragged.SetUp(_foodType);
		_foodBeingDragged.transform.parent = ItemManager.Instance._dragContainer;

		startPosition = transform.position;
		// startParent ends up as the drag container, so an unchanged parent at drag end means no
		// target took the item.
		startParent = _foodBeingDragged.transform.parent;
		// Turning off raycasts on the slot's own image lets pointer events reach the targets under
		// it during the drag.
		GetComponent<Image>().raycastTarget = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if(_cookPhase != COOK_TYPE.COOKING_FINISH)
		{
			return;
		}

		if(_foodBeingDragged)
		{
			dragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Keeping the item's own z holds it at its depth while x and y follow the mouse.
			dragPos.z = _foodBeingDragged.transform.position.z;
			_foodBeingDragged.transform.position = dragPos;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// Ignores drags that did not start a grab on this slot.
		if(_grabFood == false)
		{
			return;
		}

		if(_cookPhase != COOK_TYPE.COOKING_FINISH)
		{
			return;
		}

		GetComponent<Image>().raycastTarget = true;

		if(_foodBeingDragged != null)
		{
			if(_foodBeingDragged.transform.parent == startParent)
			{
				AudioManager.Play("sfxIngameReturnItem");
				_foodBeingDragged.transform.position = startPosition;
				ObjectPoolExtensions.Recycle<FoodItem>(_foodBeingDragged);
				_foodBeingDragged = null;

				_anim.SetTrigger("IsFinish");

				_grabFood = false;
			}
		}
		
		else
		{
			// A target took the serving.
			_soupCount--;
			// Example: with a _soupMax of 5, the fifth taken serving brings the count to 0 and
			// returns the slot to IDLE, so it can cook again.
			if(_soupCount <= 0)
			{
				_anim.SetTrigger("IsIdle");
				_cookPhase = COOK_TYPE.IDLE;
				_cookTimeImage.SetActive(false);
				_cookTimeGauge.fillAmount = 0;
				_grabFood = false;
			}
			
			else
			{
				AudioManager.Play("sfxIngameReturnItem");

				_anim.SetTrigger("IsFinish");
				_cookTimeImage.SetActive(false);
				_cookTimeGauge.fillAmount = 0;
				_grabFood = false;
			}
		}
	}
	#endregion
}
