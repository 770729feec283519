/// <summary>
/// Static publish-subscribe hub for game, customer, UI and economy notifications. Each group is a
/// delegate type, a static event of that type and a static ...Method that raises the event only
/// when at least one handler is attached, so raising it with no subscribers does nothing.
/// Components add handlers in OnEnable and remove them in OnDisable, as FoodItemRequest and
/// FoodSlot do. Because the events are static, a handler left attached keeps its object referenced
/// after the object is gone. Handlers run synchronously in the order they were added, and an
/// exception in one stops the rest. Events that carry an id go to every subscriber, and each
/// listener compares that id with its own slot.
/// </summary>
public class EventManager
{
	public delegate void GameStart();
	public static event GameStart onGameStartEvent;

	///Method to trigger the event
	public static void GameStartMethod()
	{
		// The null check is needed because invoking an event that has no handlers throws a
		// NullReferenceException.
		if(onGameStartEvent != null)
			onGameStartEvent();
	}

	/// <summary>
	/// Carries the scene being switched to; each subscriber decides how to respond to it.
	/// </summary>
	public delegate void ChangeGameScene(GAME_SCENE gameScene);

	public static event ChangeGameScene onChangeGameSceneEvent;


	///Method to trigger the event
	public static void ChangeGameSceneMethod(GAME_SCENE gameScene)
	{
		if(onChangeGameSceneEvent != null)
			onChangeGameSceneEvent(gameScene);
	}

	/// <summary>
	/// The REWARDEDADS_TYPE argument lets listeners tell which kind of reward the finished ad was
	/// for.
	/// </summary>
	public delegate void YouAppiRewardedAdsFinish(REWARDEDADS_TYPE RewardType);

	public static event YouAppiRewardedAdsFinish onYouAppiRewardedAdsFinishEvent;

	///Method to trigger the event
	public static void YouAppiRewardedAdsFinishMethod(REWARDEDADS_TYPE RewardType)
	{
		if(onYouAppiRewardedAdsFinishEvent != null)
			onYouAppiRewardedAdsFinishEvent(RewardType);
	}

	public delegate void YouAppiRewardedAdsReady();
	public static event YouAppiRewardedAdsReady onYouAppiRewardedAdsReadyEvent;

	///Method to trigger the event
	public static void YouAppiRewardedAdsReadyMethod()
	{
		if(onYouAppiRewardedAdsReadyEvent != null)
			onYouAppiRewardedAdsReadyEvent();
	}

	/// <summary>
	/// FoodItemRequest handles this only when id equals its _slotId: it builds a new order, resets
	/// its balloon and then raises FinishOrder for the same id.
	/// </summary>
	public delegate void CustomerRequest(int id);
	public static event CustomerRequest onCustomerRequestEvent;

	///Method to trigger the event
	public static void CustomerRequestMethod(int id)
	{
		if(onCustomerRequestEvent != null)
			onCustomerRequestEvent(id);
	}

	/// <summary>
	/// The forget flag defaults to false; FoodItemRequest shows its forget image when the flag is
	/// false and hides it when the flag is true.
	/// </summary>
	public delegate void CustomerForget(int id, bool forget = false);
	public static event CustomerForget onCustomerForgetEvent;

	///Method to trigger the event
	public static void CustomerForgetMethod(int id, bool forget = false)
	{
		if(onCustomerForgetEvent != null)
			onCustomerForgetEvent(id, forget);
	}

	/// <summary>
	/// In FoodItemRequest the matching slot clears and hides its order; the state argument is not
	/// read there.
	/// </summary>
	public delegate void CustomerEndRequest(int id, CUSTOMER_STATE state);
	public static event CustomerEndRequest onCustomerEndRequestEvent;

	///Method to trigger the event
	public static void CustomerEndRequestMethod(int id, CUSTOMER_STATE state)
	{
		if(onCustomerEndRequestEvent != null)
			onCustomerEndRequestEvent(id, state);
	}

	/// <summary>
	/// Raised by FoodItemRequest.CheckRequest when all four requested items of a slot are NONE, and
	/// raised again on each later call while they stay NONE.
	/// </summary>
	public delegate void CustomerServedCorrect(int id);
	public static event CustomerServedCorrect onCustomerServedCorrectEvent;

	///Method to trigger the event
	public static void CustomerServedCorrectMethod(int id)
	{
		if(onCustomerServedCorrectEvent != null)
			onCustomerServedCorrectEvent(id);
	}

	public delegate void PlayCustomerAnimation(int customerID, CUSTOMER_ANIMATION animType);
	public static event PlayCustomerAnimation onPlayCustomerAnimationEvent;

	///Method to trigger the event
	public static void PlayCustomerAnimationMethod(int customerID, CUSTOMER_ANIMATION animType)
	{
		if(onPlayCustomerAnimationEvent != null)
			onPlayCustomerAnimationEvent(customerID, animType);
	}

	/// <summary>
	/// Raised by FoodItemRequest immediately after a new order is set up for that slot.
	/// </summary>
	public delegate void FinishOrder(int customerID);
	public static event FinishOrder onFinishOrderEvent;

	///Method to trigger the event
	public static void FinishOrderMethod(int customerID)
	{
		if(onFinishOrderEvent != null)
			onFinishOrderEvent(customerID);
	}

	public delegate void CustomerServedFalse(int id);
	public static event CustomerServedFalse onCustomerServedFalseEvent;

	///Method to trigger the event
	public static void CustomerServedFalseMethod(int id)
	{
		if(onCustomerServedFalseEvent != null)
			onCustomerServedFalseEvent(id);
	}

	public delegate void ServeItemDesk(int id);
	public static event ServeItemDesk onServeItemDeskEvent;

	///Method to trigger the event
	public static void ServeItemDeskMethod(int id)
	{
		if(onServeItemDeskEvent != null)
			onServeItemDeskEvent(id);
	}

	/// <summary>
	/// Coins travel as double here but as float in AddCoin, so a listener that bridges the two can
	/// lose precision on large values.
	/// </summary>
	public delegate void UpdateUICoin(double value);

	public static event UpdateUICoin onUpdateUICoinEvent;

	///Method to trigger the event
	public static void UpdateUICoinMethod(double value)
	{
		if(onUpdateUICoinEvent != null)
			onUpdateUICoinEvent(value);
	}

	public delegate void UpdateTotalUICoin();

	public static event UpdateTotalUICoin onUpdateTotalUICoinEvent;

	///Method to trigger the event
	public static void UpdateTotalUICoinMethod()
	{
		if(onUpdateTotalUICoinEvent != null)
			onUpdateTotalUICoinEvent();
	}

	public delegate void UpdateUITime(float value);
	public static event UpdateUITime onUpdateUITimeEvent;

	///Method to trigger the event
	public static void UpdateUITimeMethod(float value)
	{
		if(onUpdateUITimeEvent != null)
			onUpdateUITimeEvent(value);
	}

	public delegate void UpdateUIGoal(double value, double maxValue);
	public static event UpdateUIGoal onUpdateUIGoalEvent;

	///Method to trigger the event
	public static void UpdateUIGoalMethod(double value, double maxValue)
	{
		if(onUpdateUIGoalEvent != null)
			onUpdateUIGoalEvent(value, maxValue);
	}

	/// <summary>
	/// FoodItemRequest fills the slot's gauge with value divided by maxValue, so 3 of 6 shows the
	/// gauge half full.
	/// </summary>
	public delegate void UpdateCustomerWaitingUI(int id, float value, float maxValue);
	public static event UpdateCustomerWaitingUI onUpdateCustomerWaitingUIEvent;

	///Method to trigger the event
	public static void UpdateCustomerWaitingUIMethod(int id, float value, float maxValue)
	{
		if(onUpdateCustomerWaitingUIEvent != null)
			onUpdateCustomerWaitingUIEvent(id, value, maxValue);
	}

	/// <summary>
	/// From here on the raise methods carry no doc comment, but they follow the same null-checked
	/// pattern.
	/// </summary>
	public delegate void AddCoin(float value);
	public static event AddCoin onAddCoinEvent;

	public static void AddCoinMethod(float value)
	{
		if(onAddCoinEvent != null)
			onAddCoinEvent(value);
	}

	public delegate void AddDiamond(float value);
	public static event AddDiamond onAddDiamondEvent;

	public static void AddDiamondMethod(float value)
	{
		if(onAddDiamondEvent != null)
			onAddDiamondEvent(value);
	}

	public delegate void PlayStage(int stageId);
	public static event PlayStage onPlayStageEvent;

	public static void PlayStageMethod(int stageId)
	{
		if(onPlayStageEvent != null)
			onPlayStageEvent(stageId);
	}

	public delegate void ActivateStarGoal(int starId);
	public static event ActivateStarGoal onActivateStarGoalEvent;

	public static void ActivateStarGoalMethod(int starId)
	{
		if(onActivateStarGoalEvent != null)
			onActivateStarGoalEvent(starId);
	}

	public delegate void UpdateStageButton(int buttonId);
	public static event UpdateStageButton onUpdateStageButtonEvent;

	public static void UpdateStageButtonMethod(int buttonId)
	{
		if(onUpdateStageButtonEvent != null)
			onUpdateStageButtonEvent(buttonId);
	}

	/// <summary>
	/// FoodSlot raises this with TAP_PIZZA when cooking starts and with ADD_TOMATO_SAUCE when
	/// cooking finishes.
	/// </summary>
	public delegate void UpdateAction(ACTION_TYPE action);
	public static event UpdateAction onUpdateActionEvent;

	public static void UpdateActionMethod(ACTION_TYPE action)
	{
		if(onUpdateActionEvent != null)
			onUpdateActionEvent(action);
	}
}
