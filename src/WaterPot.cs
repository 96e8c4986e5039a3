/// <summary>
/// The water pot (ConsumablesSubs.Water) put down in the house: a thirsty pet drinks from it.
/// </summary>
public class WaterPot : ItemBase
{
}
