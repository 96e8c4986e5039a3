/// <summary>
/// The sub types (BaseItem.Sub) of the items placed in the house (ItemType.Paint).
/// </summary>
public enum PaintItemType
{
    WallPaper = 1,
    Floor = 2,
    Furnishings1 = 3,
    Furnishings1_2 = 4,
    Furnishings2 = 5,
    Furnishings3 = 6,
    Furnishings4 = 7,
    Furnishings5 = 8,
    Furnishings6 = 9,
    Plant = 10,
    Corona = 11,
    Frame = 12,
    Ornament = 14,
    PhotoFrame = 15,
    Windmill = 16,
    Pillar = 17,
    Flag = 18,
    PetEatBowl = 19,
    PetWaterBowl = 20,
    PetToilet = 21,
    PetInCarpet = 22,
    PetFlooring = 23,
}
