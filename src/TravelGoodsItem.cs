using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// A shop good. The item field stays null until InitStdItem runs, so call it after the id is set.
/// </summary>
public class TravelGoodsItem : YxWrapItemData
{
    /// @brief 物品编号
    private string sID;

    // 售价
	public int nPrice;

    // 货币类型
    public int nCurrencyType;

    // 道具类型
    public int nType;

    // 关联地图传送ID
    public int nMapId;

    // 物品打折信息
    public float nDiscount;

    // 物品数据
    public StdItem item;

    /// <summary>
    /// 取得物品编号
    /// </summary>
    /// <returns>物品编号</returns>
    public string strId
    {
        get
        {
            return this.sID;
        }
        // Setting the id does not reload the item; call InitStdItem again after changing it.
        set
        {
            this.sID = value;
        }
    }

    /// <summary>
    /// 初始化物品内容
    /// </summary>
    public void InitStdItem()
    {
        // 读取道具数据
        this.item = ItemMgr.i.GetStdItem(this.sID);
    }

}
