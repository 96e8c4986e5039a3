/// <summary>
/// Reads an item's kind and sub type from its numeric id (the item id read as hex): bits 28 to 30
/// hold the kind, bits 20 to 27 the sub type, e.g. 0x60500001 is an ITEM of sub 5.
/// </summary>
public static class ItemConstants
{
    public static ItemTypes GetItemTypeById(int nId)
    {
        return (ItemTypes)((nId & 0x70000000) >> 28);
    }

    public static int GetItemSubById(int nId)
    {
        return (nId & 0xFF00000) >> 20;
    }
}
