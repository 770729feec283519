using UnityEngine;

/// <summary>
/// The sprites of one upgradable item, one per upgrade step.
/// </summary>
[System.Serializable]
public class ItemSpritesClass
{
    public Sprite[] _sprites;
}

/// <summary>
/// Prefabs, sprites and places shared by the kitchen, the orders and the menus.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;

    // Indexed by food type minus 4; item 0 is the plain pizza.
    public ServeItem[] _serveItems;
    public ToppingItem _toppingItem;
    public FoodItem _foodItem;
    public CoinClass _coin;
    public CoinTextClass _coinText;

    public Transform _dragContainer;
    public Transform _readyToServe;

    // Locked, unlocked.
    public Sprite[] _stageButtonSprites;
    // Empty, full.
    public Sprite[] _starSprites;
    // Indexed by FOOD_TYPE number: toppings from 6, drinks from 16.
    public Sprite[] _foodSprites;
    public Sprite[] _drinkSprites;
    public ItemSpritesClass[] _primaryItemSprites;
    public ItemSpritesClass[] _secondaryItemSprites;

    void Awake()
    {
        Instance = this;
    }
}
