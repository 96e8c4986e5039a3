/*
 * One activity row that CommonActivityMgr fills from XML attributes; that parser does not set
 * onlineTime or btnState.
 */
using UnityEngine;
/**
 * 活动数据
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;

public class CommonActivityData : YxWrapItemData
{
    public int subId;

    /// <summary>
    /// 1. 充值活动，2.登陆活动, 3.预约活动, 4.BAG活动
    /// </summary>
    public int type;
    public int val;

    /// <summary>
    /// A row without period_id stays in period 1, which is the fallback period in lookups.
    /// </summary>
    public int periodId = 1;

    public string itemId;
    public int itemNum;

    public int boneNum;
    public int goldNum;
    public int actPoint;
    public int payPoint;

    public int onlineTime = -1; //在线时间

    public SummerActivityUI.ReceiveBtnState btnState;
}
