/*
 * Plain data record pairing one required item identifier with its needed count.
 */
using UnityEngine;

public class TravelCombineItemStd
{
    // 合成需求物品编号
    public string strItemId;
    // 合成需求物品数量
    public int nNeedCount;
}
