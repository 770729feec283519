/// <summary>
/// Plain data for one order. AddOrder keeps the topping array by reference and leaves _baseType
/// unchanged.
/// </summary>
public class CustomerOrderClass
{
    public FOOD_TYPE _baseType = FOOD_TYPE.PIZZA_PLATE_2;
    public FOOD_TYPE _foodType = FOOD_TYPE.BASE_PIZZA_2;
    public FOOD_TYPE[] _topping;
    public DRINK_ITEM _drink;

    public void AddOrder(FOOD_TYPE foodType, FOOD_TYPE[] topping, DRINK_ITEM drink)
    {
        _foodType = foodType;
        _topping = topping;
        _drink = drink;
    }
}
