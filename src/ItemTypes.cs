/// <summary>
/// The kind of an item, held in bits 28 to 30 of its numeric id (the item id read as hex): 0x2...
/// is a consumable, 0x6... another item (cards).
/// </summary>
public enum ItemTypes
{
    PET = 1,
    CONSUMABLES = 2,
    CLOTH = 3,
    FURNITURE = 4,
    FIXTURES = 5,
    ITEM = 6,
}
