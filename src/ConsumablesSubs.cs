/// <summary>
/// The sub types (BaseItem.Sub) of the consumables (ItemTypes.CONSUMABLES).
/// </summary>
public enum ConsumablesSubs
{
    Food = 1,
    Water = 2,
    Wash = 3,
    COLLECTIBLE_BALL = 4,
    COLLECTIBLE_FRISBEE = 6,
    TREE = 7,
    xiaoyaopan = 8,
    mingranji = 9,
    BabyGrowUp = 10,
    NormalToBaby = 11,
    BabyToNormal = 12,
    energyItem = 14,
    bombCleaningItem = 15,
}
