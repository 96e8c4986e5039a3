/// <summary>
/// The wash item (ConsumablesSubs.Wash, the shampoo) used to bathe a pet.
/// </summary>
public class WashItem : ItemBase
{
}
