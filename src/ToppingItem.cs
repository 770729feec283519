using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A topping dragged from a ToppingSlot.
/// </summary>
public class ToppingItem : MonoBehaviour
{
    public FOOD_TYPE _foodType;
    public TOPPING_FOOD_ITEM _toppingType;

    public void SetUp(FOOD_TYPE foodType, TOPPING_FOOD_ITEM toppingType)
    {
        _foodType = foodType;
        _toppingType = toppingType;
        // Topping sprites start at _foodSprites index 6.
        GetComponent<Image>().sprite = ItemManager.Instance._foodSprites[(int)toppingType + 6];
    }
}
