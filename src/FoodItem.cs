using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A serving dragged from a FoodSlot: dough or a drink.
/// </summary>
public class FoodItem : MonoBehaviour
{
    public FOOD_TYPE _itemType;

    public void SetUp(FOOD_TYPE type)
    {
        _itemType = type;
        GetComponent<Image>().sprite = ItemManager.Instance._foodSprites[(int)type];
    }
}
