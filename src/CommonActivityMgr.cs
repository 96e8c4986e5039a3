/*
 * Keeps the player's activity progress in a lazily created instance, while the activity
 * configuration table parsed from XML is static and shared by every instance. Assigning xml
 * rebuilds that table, and GetActivityDataListByType filters it by type and period.
 * ParseCommonActivityMsg refreshes pay points, claimed reward ids, activity points and online
 * state from a server JSON message, and forwards any bag items to BagMgr. PopActItem only plays a
 * pickup effect from a bound pet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;

public class CommonActivityMgr
{
    //钓鱼道具ID
    public const string ACT_ITEM_ID = "61201001";

    private static CommonActivityMgr _i;

    /// <summary>
    /// 当前的活动期数
    /// </summary>
    private int currentPeriodID = 1;
    /// <summary>
    /// 活动点
    /// </summary>
    public int actPoints = 0;
    /// <summary>
    /// 充值已消费的铃铛数量
    /// </summary>
    public int rechargeBones = 0;
    /// <summary>
    /// 已收取的奖励
    /// </summary>
    private List<string> awardIdList = new List<string>();
    public int onlineTime = 0;
    /// <summary>
    /// Reset to 0 on every ParseCommonActivityMsg call before the optional key is read.
    /// </summary>
    public int onlinePackageId = 0;

    public int registerDays = 0;

    public CommonActivityMgr() { }

    /// <summary>
    /// Creates the instance on first access. The constructor is public, so other instances can
    /// exist, but they all share the static dataDic.
    /// </summary>
    public static CommonActivityMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new CommonActivityMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// Keyed by activity id, so a later XML row with a repeated id replaces the earlier one.
    /// </summary>
    private static Dictionary<int, CommonActivityData> dataDic = new Dictionary<int, CommonActivityData>();
    public static string xml
    {
        set
        {
            // A null string leaves the previous table in place. Any other value clears the table
            // first, so it holds only the latest XML.
            if (value == null) return;
            dataDic.Clear();
            XmlNode xn = XMLFactory.ParseXML(value);
            foreach (XmlNode chd in XMLFactory.Elements(xn.ChildNodes))
            {
                CommonActivityData data = new CommonActivityData();
                // Unknown attributes are ignored, and missing ones keep the field defaults, such
                // as periodId 1.
                foreach (XmlAttribute attr in chd.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            data.id = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "sub_id":
                            data.subId = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "type":
                            data.type = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "period_id":
                            data.periodId = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "val":
                            data.val = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "item":
                            // Example: "A_5" gives itemId "A" and itemNum 5, and "A" gives itemNum
                            // 0. A value with three or more parts leaves both fields unset.
                            if (!CommonUtils.IsEmpty(attr.Value))
                            {
                                string[] itemParts = attr.Value.Split('_');
                                if (itemParts.Length == 1)
                                {
                                    data.itemId = itemParts[0];
                                    data.itemNum = 0;
                                }
                                else if (itemParts.Length == 2)
                                {
                                    data.itemId = itemParts[0];
                                    data.itemNum = CommonUtils.ParseInt(itemParts[1]);
                                }
                            }
                            break;
                        case "bone":
                            data.boneNum = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "gold":
                            data.goldNum = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;                        
                        case "act_point":
                            data.actPoint = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                        case "pay_point":
                            data.payPoint = Com.Zalsafen.Common.Tool.CommonUtils.ParseInt(attr.Value);
                            break;
                    }
                }
                dataDic[data.id] = data;
            }
        }
    }

    /// <summary>
    /// Collects rows of the given type whose period equals currentPeriodID. This field starts at 1
    /// and is not reassigned in this class. If nothing matches, the method scans again for period
    /// 1. Example: rows {id 1: type 2, period 1}, {id 2: type 2, period 4} and {id 3: type 1,
    /// period 1} give only id 1 for type 2. Order follows dictionary enumeration.
    /// </summary>
    public List<CommonActivityData> GetActivityDataListByType(int type)
    {
        List<CommonActivityData> result = new List<CommonActivityData>();
        var enumor = dataDic.GetEnumerator();
        while (enumor.MoveNext())
        {
            CommonActivityData data = enumor.Current.Value;
            if (data.type == type && !result.Contains(data) && data.periodId == currentPeriodID)
            {
                result.Add(data);
            }
        }
        if (result.Count <= 0)
        {
            enumor = dataDic.GetEnumerator();
            while (enumor.MoveNext())
            {
                CommonActivityData data = enumor.Current.Value;
                if (data.type == type && !result.Contains(data) && data.periodId == 1)
                {
                    result.Add(data);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the live list, not a copy. ParseCommonActivityMsg swaps in a new list rather than
    /// editing this one, so a reference taken earlier keeps the old ids.
    /// </summary>
    public List<string> GetAwardIdList()
    {
        return awardIdList;
    }

    /// <summary>
    /// Overwrites onlineTime directly. The next server message carrying online_time replaces it
    /// again.
    /// </summary>
    public void UpdateOnlineTime(int current)
    {
        onlineTime = current;
    }

    /// <summary>
    /// 活动数据
    /// </summary>
    /// <param name="json"></param>
    public void ParseCommonActivityMsg(JSONObject json)
    {
        // Logs the whole raw payload at error level on every call.
        UnityEngine.Debug.LogError("ParseCommonActivityMsg : " + json.RecdDataJosn);
        Hashtable hs = json.GetRecd<Hashtable>("activity_data");
        Hashtable subTable = CommonUtils.GetVal<Hashtable>(hs, "activity_data_json");
        //充值
        rechargeBones = CommonUtils.GetVal<Int32>(subTable, "pay_point");//活动期间的充值
        if (subTable.ContainsKey("exchanged"))
        {
            string awardStr = CommonUtils.GetVal<string>(subTable, "exchanged");
            if (!CommonUtils.IsEmpty(awardStr))
            {
                // Claimed ids arrive joined by underscores, e.g. "3_7_12" becomes ["3", "7",
                // "12"]. A missing or empty value keeps the previous list.
                string[] awardIds = awardStr.Split('_');
                awardIdList.Clear();
                awardIdList = new List<string>(awardIds);
            }
        }
        //登陆活动
        actPoints = CommonUtils.GetVal<Int32>(subTable, "act_point");//钓鱼次数
        // Only overwritten when present, so a message without online_time keeps the earlier or
        // locally updated value.
        if (subTable.ContainsKey("online_time"))
        {
            onlineTime = CommonUtils.GetVal<Int32>(subTable, "online_time");//在线时间
        }
        onlinePackageId = 0;
        if (subTable.ContainsKey("online_package_id"))
        {
            onlinePackageId = CommonUtils.GetVal<Int32>(subTable, "online_package_id");
        }
        //BAG活动
        if (json.RecdHasKey("bag_data"))
        {
            Hashtable bagTable = json.GetRecd<Hashtable>("bag_data");
            // Every value under bag_data is taken as one item table, and each one becomes a
            // BagItem added to BagMgr.
            foreach (Hashtable bagSubTab in bagTable.Values)
            {
                BagItem bagItem = ParseBagItem(bagSubTab);
                BagMgr.i.AddItem(bagItem);
            }
        }
    }

    /// <summary>
    /// Does nothing when no pet AI is bound to key. Otherwise it loads the treasure prefab and has
    /// the prop manager animate one picked item from the pet toward (Screen.width - 10,
    /// Screen.height / 2 + 80), e.g. (1910, 620) on a 1920x1080 screen.
    /// </summary>
    public void PopActItem(string key)
    {
        NNPetAI petAi = PetAICtrl.i.GetBind(key);
        if (petAi != null)
        {
            string path = "ItemRes/Other/";
            GameObject go = Resources.Load(path + "treasure") as GameObject;
            Vector2 endPos = new Vector2(Screen.width - 10, Screen.height / 2 + 80);
            GameHelper.GetPropManager().CreatPickedItem(1, petAi.transform, go, endPos);
        }
    }

    private BagItem ParseBagItem(Hashtable table)
    {
        BagItem item = new BagItem();
        item.sId = CommonUtils.GetVal<string>(table, "item_id");
        item.idx = CommonUtils.GetVal<ulong>(table, "idx");
        // The key joins item id and index, e.g. item "A" with idx 3 gives "A_3". The owner is set
        // to the current user.
        item.key = item.sId + "_" + item.idx;
        item.expireDay = CommonUtils.GetVal<DateTime>(table, "expire");
        item.bind = CommonUtils.GetVal<Int32>(table, "bind");
        item.uId = UserMgr.i.strMyUserId;
        item.num = CommonUtils.GetVal<Int32>(table, "num");
        return item;
    }

}
