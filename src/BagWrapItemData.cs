using Com.Zalsafen.Common.UI;

/// <summary>
/// One cell of the bag's list (BagItemAttr): the item it shows, none for an empty cell; isLast
/// marks the last cell, which offers to enlarge the bag.
/// </summary>
public class BagWrapItemData : YxWrapItemData
{
    public BagItem item;
    public bool isLast;

    public BagWrapItemData(BagItem item, bool isLast)
    {
        this.item = item;
        this.isLast = isLast;
    }
}
