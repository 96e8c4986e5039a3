using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// The travel screen: while the player travels it lists the goods sold (cfg_travel_item, TravelMgr),
/// a row each with the good's id and price.
/// </summary>
public class TravelMainUI : YxBaseUI
{
    private List<UILabel> goodsRows = new List<UILabel>();

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TravelMainUI>(UILayerDef.FullScreenLayer);
    }

    public static void CloseUI()
    {
        UIParent.RemoveUI<TravelMainUI>();
    }

    /// <summary>
    /// The rows of the goods, in the order of cfg_travel_item.
    /// </summary>
    public List<UILabel> GoodsRows
    {
        get { return goodsRows; }
    }

    void Start()
    {
        foreach (TravelGoodsItem good in TravelMgr.i.Goods)
        {
            GameObject row = new GameObject("goods_" + good.strId);
            row.transform.parent = transform;
            UILabel label = row.AddComponent<UILabel>();
            label.text = good.strId + " " + good.nPrice;
            goodsRows.Add(label);
        }
    }

    /// <summary>
    /// Back to the street.
    /// </summary>
    public void OnClickBack()
    {
        House.GoTo(Location.Street);
    }
}
