/// <summary>
/// A drink is 16 plus its index, e.g. (FOOD_TYPE)17 is the second drink. Toppings are sprites 6 and
/// up of ItemManager._foodSprites, after these numbers.
/// </summary>
public enum FOOD_TYPE
{
	NONE = 0,
	PIZZA_PLATE = 1,
	PIZZA_PLATE_2 = 2,
	BASE_PIZZA = 4,
	BASE_PIZZA_2 = 5
}

/// <summary>
/// The number is the index in an order's _toppings.
/// </summary>
public enum TOPPING_FOOD_ITEM
{
	TOMATO_SAUCE,
	MUSHROOM,
	PEPPERONI,
	CHEESE
}

public enum DRINK_ITEM
{
}

public enum CUSTOMER_TYPE
{
	char01,
	char06,
	char09,
	char12
}

public enum GAME_SCENE
{
	INTRO,
	TITLE_SCREEN,
	STAGE_SELECTION,
	STAGE_CONFIRM,
	INGAME,
	PAUSE,
	RESULT,
	SHOP,
	REVIEW,
	EXIT
}

public enum ACTION_TYPE
{
	TAP_PIZZA,
	ADD_TOMATO_SAUCE,
	ADD_PEPPERONI,
	DRAG_TO_OVEN,
	FOOD_READY,
	FOOD_SERVED,
	COIN_COLLECT
}

public enum CUSTOMER_STATE
{
	ENTER_POSITION,
	WAITING_ORDER,
	HAPPY,
	ANGRY,
	EXIT_POSITION
}

public enum CUSTOMER_ANIMATION
{
	HAPPY,
	ANGRY,
	ANGRY_ONCE
}

public enum REWARDEDADS_TYPE
{
	DOUBLE_COIN
}

public enum GAME_STATS
{
	LOSE,
	WIN
}

public enum _AUDIOID
{
	sfxButtonOK,
	sfxButtonBack,
	sfxIngameStarAchieve,
	sfxCoinLoop,
	sfxCrowdYay,
	sfxCrowdAw,
	sfxGameOver,
	sfxBonusReward
}

public enum TUTORIAL_GESTURE
{
	TAP
}

public enum ITEM_REQUEST_TYPE
{
	BASE_PIZZA,
	MIE_REBUS,
	DRINK
}

public enum eLogType
{
	TYPE_DEFAULT,
	TYPE_WARNING,
	TYPE_ERROR
}

public enum AdsType
{
	rewardedVideo,
	interstitialVideo
}

public enum AdsProvider
{
	GoogleMobileAds,
	UnityAds
}
