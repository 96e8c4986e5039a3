using Com.Zalsafen.Game.Logic;
using UnityEngine;

/// <summary>
/// The search of a placed item (opened by a tap on its find coin, FindCoinCtrl, with the item): the
/// player chooses how long the item is searched (a find level of cfg_paint_find) and the search is
/// asked for (BagLogic.ReqFindPaintItem); the reply closes the screen.
/// </summary>
public class FindPaintUI : YxBaseUI
{
    private BagItem item;

    public BagItem Item
    {
        get { return item; }
    }

    /// <summary>
    /// The item it was opened with.
    /// </summary>
    public void SetParam(object param)
    {
        item = param as BagItem;
    }

    /// <summary>
    /// Starts the search of the item at that level.
    /// </summary>
    public void OnClickFind(int level)
    {
        if (item != null)
        {
            GetLogic<BagLogic>().ReqFindPaintItem(item, level);
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<FindPaintUI>();
    }
}
