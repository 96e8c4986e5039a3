/*
 * YxWrapItemData subclass that adds one integer field, type.
 */
using Com.Zalsafen.Common.UI;

public class PetsChooseItemData : YxWrapItemData
{
    public int type;
}
