/*
 * Drives one customer slot's order balloon, and it reacts only to EventManager events whose id
 * equals _slotId. On a request it recycles old pooled items and builds a pizza with random
 * toppings, or a fixed tutorial pizza for the first customer of stage 1. It may add a drink, then
 * raises FinishOrder. Each FOOD_TYPE item field also marks whether that item is still owed. The
 * serve methods set a field to NONE and hide its container, HideForgetImage shows only the
 * containers still owed, and CheckRequest reports the order complete once all four fields are
 * NONE.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodItemRequest : MonoBehaviour 
{

	#region - PLATE - AND - DRINK -

	public FOOD_TYPE _base = FOOD_TYPE.PIZZA_PLATE_2;
	
	public FOOD_TYPE _drinkItem;
	public FOOD_TYPE _drinkItem2;
	public FOOD_TYPE _drinkItem3;

	public FOOD_TYPE _foodItem = FOOD_TYPE.BASE_PIZZA_2;

	/// <summary>
	/// One 0/1 flag per topping index, ten entries long; OrderFood always sets index 0.
	/// </summary>
	public int[] _toppings;
	
	/// <summary>
	/// Index into the unlocked drinks; the requested FOOD_TYPE is this value plus 16.
	/// </summary>
	public int _drink;
	public int _drink2;
	public int _drink3;

	public Transform _primaryItemContainer;
	public Transform _secondaryItemContainer;
	public Transform _secondaryItemContainer2;
	public Transform _thirdItemContainer;

	#endregion

	Animator _anim;

	public Image _gauge;
	public Image _baloon;
	public GameObject _forgetBaloon;

	/// <summary>
	/// Every id-filtered handler compares against this value, so two slots sharing one value would
	/// both react to the same event.
	/// </summary>
	public int _slotId;

	#region - UNITY API -

	void Awake()
	{
		_anim = GetComponent<Animator>();

		HideForgetImage();
	}

	/// <summary>
	/// Handlers are removed again in OnDisable; otherwise the static events would keep calling into
	/// a disabled or destroyed slot.
	/// </summary>
	void OnEnable()
	{
		HideForgetImage();
		
		EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
		EventManager.onCustomerRequestEvent += EventManager_OnCustomerRequestEvent;
		EventManager.onCustomerEndRequestEvent += EventManager_OnCustomerEndRequestEvent;
		EventManager.onUpdateCustomerWaitingUIEvent += EventManager_OnUpdateCustomerWaitingUIEvent;
		EventManager.onCustomerForgetEvent += EventManager_onCustomerForgetEvent;
	}

	void OnDisable()
	{
		EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
		EventManager.onCustomerRequestEvent -= EventManager_OnCustomerRequestEvent;
		EventManager.onCustomerEndRequestEvent -= EventManager_OnCustomerEndRequestEvent;
		EventManager.onUpdateCustomerWaitingUIEvent -= EventManager_OnUpdateCustomerWaitingUIEvent;
		EventManager.onCustomerForgetEvent -= EventManager_onCustomerForgetEvent;
	}
	
	#endregion

	#region - EVENT HANDLER -

	/// <summary>
	/// The item fields are not reset here, so HideForgetImage re-shows the containers for whatever
	/// the last order still owed.
	/// </summary>
	void EventManager_OnGameStartEvent()
	{
		_anim.SetTrigger("Disable");

		ClearContainer();
		HideForgetImage();
	}

	void ShowForgetImage()
	{
		// The balloon is made transparent rather than deactivated, and every container is hidden
		// no matter what is still owed.
		_baloon.color = new Color(1, 1, 1, 0);
		_forgetBaloon.SetActive(true);

		_primaryItemContainer.gameObject.SetActive(false);
		_secondaryItemContainer.gameObject.SetActive(false);
		_secondaryItemContainer2.gameObject.SetActive(false);
		_thirdItemContainer.gameObject.SetActive(false);
	}

	void HideForgetImage()
	{
		_baloon.color = new Color(1, 1, 1, 1);
		_forgetBaloon.SetActive(false);

		// Only items still owed get their container back, so a served item stays hidden after the
		// forget image is cleared.
		if (_base == FOOD_TYPE.NONE)
			_primaryItemContainer.gameObject.SetActive(false);
		else
			_primaryItemContainer.gameObject.SetActive(true);

		if (_drinkItem == FOOD_TYPE.NONE)
			_secondaryItemContainer.gameObject.SetActive(false);
		else
			_secondaryItemContainer.gameObject.SetActive(true);

		if (_drinkItem2 == FOOD_TYPE.NONE)
			_secondaryItemContainer2.gameObject.SetActive(false);
		else
			_secondaryItemContainer2.gameObject.SetActive(true);

		if (_drinkItem3 == FOOD_TYPE.NONE)
			_thirdItemContainer.gameObject.SetActive(false);
		else
			_thirdItemContainer.gameObject.SetActive(true);
	}

	void EventManager_onCustomerForgetEvent(int id, bool forget = false)
	{
		if (id == _slotId)
		{
			if (forget)
				HideForgetImage();
			else
				ShowForgetImage();
		}	
	}

	void EventManager_OnUpdateCustomerWaitingUIEvent(int id, float value, float maxValue)
	{
		if (id == _slotId)
		{
			// Example: a value of 3 and a maxValue of 6 give a fill of 0.5.
			_gauge.fillAmount = Mathf.Clamp(value / maxValue, 0, maxValue);
		}
	}

	void EventManager_OnCustomerRequestEvent(int id)
	{
		if (_slotId == id)
		{
			AudioManager.Play("sfxMenuFadeIn");
			_anim.SetTrigger("Show");
			// SetupRequestedItem must run before HideForgetImage, so that container visibility
			// follows the new order's fields.
			SetupRequestedItem();

			HideForgetImage();
			// The order is placed, so the customer's patience starts.
			EventManager.FinishOrderMethod(_slotId);
		}

	}

	void EventManager_OnCustomerEndRequestEvent (int id, CUSTOMER_STATE state)
	{
		if (_slotId == id)
		{
			// The state argument is ignored; every end reason clears and hides the order in the
			// same way.
			ClearContainer();
			HideForgetImage();
			_anim.SetTrigger("Hide");
		}
	}


	#endregion

	void Start () 
	{
	}

	void ClearContainer()
	{
		int i = 0;

		for (i = 0; i < _primaryItemContainer.childCount; i++)
			ObjectPoolExtensions.Recycle(_primaryItemContainer.GetChild(i));

		for (i = 0; i < _secondaryItemContainer.childCount; i++)
			ObjectPoolExtensions.Recycle(_secondaryItemContainer.GetChild(i));

		for (i = 0; i < _secondaryItemContainer2.childCount; i++)
			ObjectPoolExtensions.Recycle(_secondaryItemContainer2.GetChild(i));

		for (i = 0; i < _thirdItemContainer.childCount; i++)
			ObjectPoolExtensions.Recycle(_thirdItemContainer.GetChild(i));
	}

	#region - ORDER -
	public ItemRequest _primaryItemRequest;

	/// <summary>
	/// Each serve method marks its item as no longer owed and hides its container; CheckRequest
	/// succeeds only after all four items are cleared.
	/// </summary>
	public void PrimaryRequestServed()
	{
		_base = FOOD_TYPE.NONE;
		_primaryItemContainer.gameObject.SetActive(false);
	}

	public void SecondaryRequestServed()
	{
		_drinkItem = FOOD_TYPE.NONE;
		_secondaryItemContainer.gameObject.SetActive(false);
	}

	public void Secondary2RequestServed()
	{
		_drinkItem2 = FOOD_TYPE.NONE;
		_secondaryItemContainer2.gameObject.SetActive(false);
	}

	public void ThirdRequestServed()
	{
		_drinkItem3 = FOOD_TYPE.NONE;
		_thirdItemContainer.gameObject.SetActive(false);
	}

	public bool CheckRequest ()
	{
		// This tests _base, not _foodItem, so the primary item counts as served once
		// PrimaryRequestServed has run.
		if((_drinkItem == FOOD_TYPE.NONE) && (_drinkItem2 == FOOD_TYPE.NONE) && (_drinkItem3 == FOOD_TYPE.NONE) && (_base == FOOD_TYPE.NONE))
		{
			EventManager.CustomerServedCorrectMethod(_slotId);
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Always orders a pizza on a pizza plate and spawns its request into the primary container at
	/// 0.8 scale.
	/// </summary>
	public void OrderFood(bool forceOrder = false)
	{
		int i = 0;
		int choose = Random.Range (0, 1100);

		if (forceOrder)
		{
			choose = Random.Range (100, 1100);
		}

		_base = FOOD_TYPE.PIZZA_PLATE;
		_foodItem = FOOD_TYPE.BASE_PIZZA;

		if(_base != FOOD_TYPE.NONE)
		{
			int[] requirement = StageManager.Instance._toppingUnlock;

			int count = 0;
			_toppings = new int[10];
			_toppings[0] = 1;
			// Topping i becomes eligible once the current stage reaches requirement[i]. It then
			// rolls 0 or 1, because the int overload of Random.Range excludes its maximum, and the
			// loop stops after four extras. requirement must have no more than ten entries.
			// Example: requirement [0,1,1,3] at stage 2 can roll toppings 1 and 2 but leaves
			// topping 3 at 0.
			for(i = 1; i < requirement.Length; i++)
			{
				_toppings[i] = 0;

				if(StageManager.Instance._curStage >= requirement[i])
				{
					_toppings[i] = UnityEngine.Random.Range(0, 2);

					count += _toppings[i];

					if(count >= 4)
					{
						break;
					}
				}
			}

			// When no extra topping was rolled, topping 2 is switched on whether or not its unlock
			// stage has been reached.
			if(count == 0)
			{
				_toppings[0] = 1;
				_toppings[2] = 1;
			}

			//Tutorial optimistic algorithm

			if(StageManager.Instance._curStage == 1)
			{
				// At stage 1 indices 0 to 2 are forced to the base plus topping 2; later indices
				// keep their rolls.
				_toppings[0] = 1;
				_toppings[1] = 0;
				_toppings[2] = 1;
			}

			ITEM_REQUEST_TYPE itemType = ITEM_REQUEST_TYPE.BASE_PIZZA;
			if(_foodItem == FOOD_TYPE.BASE_PIZZA)
			{
				itemType = ITEM_REQUEST_TYPE.BASE_PIZZA;
			}


			ItemRequest curItem = CustomerRequestManager.Instance.SpawnItemRequest(itemType);
			curItem.transform.SetParent(_primaryItemContainer);
			curItem.transform.localScale = Vector3.one * .8f;
			curItem.transform.localPosition = Vector3.zero;
			curItem._slotId = _slotId;

			curItem.SetUpEnableToppingImage(_toppings);

			_primaryItemRequest = curItem;
		}
	}

	/// <summary>
	/// Fixed first-customer order: only topping 0, spawned as a MIE_REBUS request at full scale.
	/// </summary>
	public void SetTutorialOrder()
	{
		int i = 0;

		_base = FOOD_TYPE.PIZZA_PLATE;
		_foodItem = FOOD_TYPE.BASE_PIZZA;

		_toppings = new int[10]; 

		for(i = 0; i < 10; i++)
		{
			_toppings[i] = 0;
		}

		_toppings[0] = 1;

		ITEM_REQUEST_TYPE itemType = ITEM_REQUEST_TYPE.MIE_REBUS;

		ItemRequest curItem = CustomerRequestManager.Instance.SpawnItemRequest(itemType);
		curItem.transform.SetParent(_primaryItemContainer);
		curItem.transform.localScale = Vector3.one;
		curItem.transform.localPosition = Vector3.zero;
		curItem._slotId = _slotId;

		curItem.SetUpEnableToppingImage(_toppings);

		_primaryItemRequest = curItem;

	}


	public void OrderDrink(bool forceOrder = false)
	{
		// choose falls in 0 to 999: below 300 means no drink (30%) and every other value tries to
		// order one. With no food ordered it is pinned to 500, which forces the attempt.
		int choose = UnityEngine.Random.Range(0,1000);

		if(_foodItem == FOOD_TYPE.NONE)
			choose = 500;
		
		if(choose < 300)
		{
			_drinkItem = FOOD_TYPE.NONE;
		}

		else if(choose < 1000)
		{
			Debug.Log("start Request Beverage");
			ItemRequest curItem;

			int unlockedDrinks = StageManager.Instance.GetUnlockedDrinksCount();

			// With zero unlocked drinks, no drink is ordered.
			if(unlockedDrinks > 0)
			{
				_drink = UnityEngine.Random.Range(0, unlockedDrinks);

				curItem = CustomerRequestManager.Instance.SpawnItemRequest(ITEM_REQUEST_TYPE.DRINK);
				curItem.transform.SetParent(_secondaryItemContainer);
				curItem.transform.localScale = Vector3.one;
				curItem.transform.localPosition = Vector3.zero;
				// A drink index maps onto FOOD_TYPE by adding 16, so index 2 becomes
				// (FOOD_TYPE)18. This requires the drink values to follow 16 in unlock order.
				curItem.SetUpDrinkItemImage((FOOD_TYPE)_drink + 16);

				_drinkItem = (FOOD_TYPE)_drink + 16;
			}		

		}
	}

	/// <summary>
	/// Resets only the first drink slot and shows all containers. The first customer of stage 1
	/// gets the tutorial order, as counted by the static CustomerManager._customerId, which
	/// advances on every order.
	/// </summary>
	public void SetupRequestedItem()
	{
		ClearContainer();
		_drinkItem = FOOD_TYPE.NONE;

		_primaryItemContainer.gameObject.SetActive(true);
		_secondaryItemContainer.gameObject.SetActive(true);
		_secondaryItemContainer2.gameObject.SetActive(true);
		_thirdItemContainer.gameObject.SetActive(true);
		
		if(CustomerManager._customerId == 0 && StageManager.Instance._curStage == 1)
		{
			SetTutorialOrder();
			CustomerManager._customerId++;
		}
		
		else
		{
			OrderFood();
			OrderDrink();
			CustomerManager._customerId++;
			
			if(_drinkItem == FOOD_TYPE.NONE && _foodItem == FOOD_TYPE.NONE && _drinkItem2 == FOOD_TYPE.NONE && _drinkItem3 == FOOD_TYPE.NONE)
			{
				OrderFood(true);
			}
		}
	}

	#endregion
}
