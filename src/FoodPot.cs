/// <summary>
/// The food pot (ConsumablesSubs.Food) put down in the house: a hungry pet eats from it.
/// </summary>
public class FoodPot : ItemBase
{
}
