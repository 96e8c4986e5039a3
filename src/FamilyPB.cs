/*
 * Data classes for family members, family info, family level, position, power and storage
 * configuration, plus a timestamped cache list. FamilyMemData and FamilyInfoData are built from
 * server Hashtables by static Parse methods, which Base64-decode names and URL-decode head image
 * URLs. FamilyInfoData.Parse can refill an existing instance and writes decoded position names
 * onto FamilyPosition objects obtained from FamilyMgr. When it is given a FamilyDto, it also asks
 * FamilyMgr to parse members, notices, message board, dynamics and requests. Level-based config is
 * looked up through FamilyMgr on each property read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;


public class FamilyMemData : YxWrapItemData
{
    public int plateId = 0;						// * 格子ID 百盘index
    /// <summary>
    /// Parse stores the Base64-decoded text here, not the raw base64.
    /// </summary>
    public string name;						// string * 坦克名字 base64
    public int lv = 0;						// u8 * 坦克等级
    public int donateMoney = 0;				// u32 * 捐赠的黑币（黑变白后的数量）
    public int todayLiveNess = 0;				// u32 * 今天的活跃值
    public int headVer = 0;					// u32 * 头像版本
    public string headUrl;					// string * 头像存储url
    public int position = 0;					// enum(家族职位) * 职位
    public int gender = 0;
    /// <summary>
    /// Raw server string; StorageDueTime parses it again on every read.
    /// </summary>
    public string storageDueTimeStr;

    /// <summary>
    /// Private, so instances come only from Parse or GenTestData.
    /// </summary>
    private FamilyMemData() { }

    /// <summary>
    /// True only for gender 1; 0 and every other value read as false.
    /// </summary>
    public bool m_IsBoy
    {
        get
        {
            return gender == 1;
        }
    }

    public DateTime StorageDueTime
    {
        get
        {
            return CommonUtils.DateParse(storageDueTimeStr);
        }
    }

    /// <summary>
    /// Builds a fake member. Because lv takes index before the post-increment, later fields use
    /// index + 1. Index 2 gives userId 10003, plateId 100003, lv 2, position 4, donateMoney 300, a
    /// name made of position 4's name plus "3", and a due time 18 hours ahead. Index 4 yields
    /// position 6, and that member's userId is replaced by the current user's id.
    /// </summary>
    public static FamilyMemData GenTestData(int index)
    {
        FamilyMemData data = new FamilyMemData();
        data.userId = 10001 + index;
        data.plateId = 100001 + index;
        data.lv = index++;
        data.position = index % 6 + 1;
        data.donateMoney = 100 * index;
        data.name = FamilyMgr.i.GetFamilyPosition(data.position).name + index;
        data.todayLiveNess = 20;
        data.storageDueTimeStr = DateTime.Now.AddHours(index * 6).ToString();
        if (data.position == 6)
        {
            data.userId = UserMgr.i.MyUserId;
        }
        return data;
    }

    /// <summary>
    /// Returns null after logging when tab is null. Otherwise it reads each field from its server
    /// key, Base64-decodes nick_name and URL-decodes head_img, then logs the result through
    /// ToString at error level.
    /// </summary>
    public static FamilyMemData Parse(Hashtable tab)
    {
        if (tab == null)
        {
            DebugTool.LogError("=======================[FamilyMemData.Parse] tab is null");
            return null;
        }
        //{"user_id":10004,"nick_name":"dGVzdDE=","user_level":1,"donate_money":0,"liveness":0,"position":1}
        FamilyMemData memData = new FamilyMemData();
        memData.userId = CommonUtils.GetVal<Int32>(tab, "user_id");
        memData.name = CommonUtils.GetVal<string>(tab, "nick_name");
        memData.name = CommonUtils.Base64Decode(memData.name);
        memData.lv = CommonUtils.GetVal<Int32>(tab, "user_level");
        memData.donateMoney = CommonUtils.GetVal<Int32>(tab, "donate_money");
        memData.todayLiveNess = CommonUtils.GetVal<Int32>(tab, "liveness");
        memData.position = CommonUtils.GetVal<Int32>(tab, "position");
        // Read from user_gender, which feeds m_IsBoy.
        memData.gender = CommonUtils.GetVal<int>(tab, "user_gender");
        memData.plateId = CommonUtils.GetVal<Int32>(tab, "plate");
        memData.storageDueTimeStr = CommonUtils.GetVal<String>(tab, "storage_due_time");

        memData.headVer = CommonUtils.GetVal<Int32>(tab, "head_img_ver");
        memData.headUrl = CommonUtils.GetVal<String>(tab, "head_img");
        memData.headUrl = CommonUtils.URLDecode(memData.headUrl);

        DebugTool.LogError(memData.ToString());
        return memData;
    }

    public override string ToString()
    {
        return string.Format("uesrId:{0},name:{1},lv:{2},donateMoney:{3},todayLiveNess:{4},headVer:{5},headUrl:{6},position:{7},gender:{8},plateId:{9},storageDuetimestr:{10}"
            , userId, name, lv, donateMoney, todayLiveNess, headVer, headUrl, position, gender, plateId, storageDueTimeStr);
    }
}

/// <summary>
/// Parse may refill an existing instance. Fields read only under ContainsKey checks keep earlier
/// values when their key is absent, and so does everything in the sub-table when that sub-table is
/// missing.
/// </summary>
public class FamilyInfoData : YxWrapItemData
{
    //公会名
    public string name;
    //公会公告
    public string declaration;
    //公会等级
    public int familyLv = 0;
    //仓库等级
    public int storageLv = 0;
    //商店等级
    public int shopLv = 0;
    //成员数
    public int memNub = 0;
    //捐赠的黑币（黑变白后的数量）
    public int donateMoney = 0;
    //余额的昨日活跃度
    public int liveness = 0;
    //头像版本
    public int headVer = 0;
    public string headUrl;
    public int leaderUserId = 0;			// u32 * 族长的id
    public string leaderUserName;      // base64 * 族长的name

    /// <summary>
    /// Filled from contribution_limit in family_data_json.
    /// </summary>
    public int storageMoneyContributionLimit = 0;			// u32 * 仓库存取有要求的最低贡献值 base64
    /// <summary>
    /// 存储职位信息
    /// </summary>
    public string positionName;

    /// <summary>
    /// 仓库，商店，签到等存储信息
    /// </summary>
    public Dictionary<string, string> shopDataDict = new Dictionary<string, string>();
    /// <summary>
    /// Stays at construction time until a payload with shop_data supplies shop_fresh_time.
    /// </summary>
    public DateTime shopFreshTime = DateTime.Now;

    #region 天神树 last refresh time
    public string createTimeStr;

    public int waterCount = 0;							// * 浇水次数
    /// <summary>
    /// Parse sets this to DateTime.MaxValue when the payload has no tree.
    /// </summary>
    public DateTime treeRipeTime = new DateTime();			// * 天神树成熟时间
    public DateTime waterTime = new DateTime();				// * 浇水时间
    public int todayWaterCount = 0;						// * 今日浇水次数
    public bool harvest = false;							// * 0是未领取，1是领取
    public int waterAllCount = 0;							// * 浇水总数量
    /// <summary>
    /// Parsed from createTimeStr on every read.
    /// </summary>
    public DateTime createTime
    {
        get
        {
            return CommonUtils.DateParse(createTimeStr);
        }
    }

    /// <summary>
    /// Looked up in FamilyMgr on every read, so it follows changes to familyLv; familyStorageCfg
    /// does the same with storageLv.
    /// </summary>
    public FamilyLevel familyCfg
    {
        get
        {
            return FamilyMgr.i.GetFamilyLevel(familyLv);
        }
    }

    public FamilyStorageLevel familyStorageCfg
    {
        get
        {
            return FamilyMgr.i.GetFamilyStorageLevel(storageLv);
        }
    }

    /// <summary>
    /// 默认家族头像图片地址
    /// </summary>
    public string DftHeadImgPath
    {
        get
        {
            // Groups ids into folders by integer division by 20000. For example, id 45001 with
            // headVer 3 gives the folder plus "2/45001/3/45001.jpg".
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + headVer + "/" + id + ".jpg";
        }
    }

    public string DftHeadImgPathNextVer
    {
        get
        {
            // Same path with headVer + 1, e.g. "2/45001/4/45001.jpg" after the folder.
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer + 1) + "/" + id + ".jpg";
        }
    }

    /// <summary>
    /// 默认家族大头像图片地址
    /// </summary>
    public string DftHeadImgBigPath
    {
        get
        {
            // Adds a "big_" prefix to the file name, e.g. "2/45001/3/big_45001.jpg".
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + headVer + "/big_" + id + ".jpg";
        }
    }

    public string DftHeadImgBigPathNextVer
    {
        get
        {
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer + 1) + "/big_" + id + ".jpg";
        }
    }

    /// <summary>
    /// 头像版本图片地址(大)
    /// </summary>
    public string HeadImgVerBigPath
    {
        get
        {
            // Appends "_" and headVer after the extension, e.g. "2/45001/3/big_45001.jpg_3".
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + headVer + "/big_" + id + ".jpg_" + headVer;
        }
    }

    /// <summary>
    /// 头像版本图片地址
    /// </summary>
    public string HeadImgVerPath
    {
        get
        {
            // Same versioned suffix on the small image, e.g. "2/45001/3/45001.jpg_3".
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + headVer + "/" + id + ".jpg_" + headVer;
        }
    }

    public string HeadImgVerPathNotPrefixFolder
    {
        get
        {
            // Same as HeadImgVerPath but without imgFamilyFolder in front.
            return id / 20000 + "/" + id + "/" + headVer + "/" + id + ".jpg_" + headVer;
        }
    }

    #endregion

    /// <summary>
    /// Builds a fake family led by the current user. Index 7 gives memNub 8, donateMoney 70 and
    /// liveness 140. It also sets all three levels to 3, a creation time 42 hours ago and a
    /// contribution limit of 220.
    /// </summary>
    public static FamilyInfoData GenTestData(int index)
    {
        return new FamilyInfoData() { id = index, name = "测试" + index, memNub = index + 1, donateMoney = index * 10, liveness = index * 20
        , declaration = "声明啊啊" + index, familyLv = index % 5 + 1, storageLv = index % 5 + 1, shopLv = index % 5 + 1, createTimeStr = DateTime.Now.AddHours(-index * 6).ToString()
            , storageMoneyContributionLimit = 150 + index * 10, leaderUserId = UserMgr.i.MyUserData.userId, leaderUserName = UserMgr.i.MyUserData.m_NickName };
    }


    /// <summary>
    /// {"id":1,"donate_money":0,"liveness":0,"gmt_create":1392963702,"family_name":"ZmFtaWx5MQ=="}
    /// </summary>
    /// <param name="tab"></param>
    /// <returns></returns>
    public static FamilyInfoData Parse(Hashtable tab, FamilyInfoData infoData = null, FamilyDto familyDto = null)
    {
        if (tab == null)
        {
            DebugTool.LogError("=======================[FamilyInfoData.Parse] tab is null");
            return null;
        }
        if (infoData == null)
        {
            infoData = new FamilyInfoData();
        }
        infoData.id = CommonUtils.GetVal<Int32>(tab, "id");
        infoData.name = CommonUtils.GetVal<string>(tab, "family_name");
        infoData.name = CommonUtils.Base64Decode(infoData.name);
        infoData.donateMoney = CommonUtils.GetVal<Int32>(tab, "donate_money");
        infoData.liveness = CommonUtils.GetVal<Int32>(tab, "liveness");
        infoData.familyLv = CommonUtils.GetVal<Int32>(tab, "level");
        infoData.createTimeStr = CommonUtils.GetVal<string>(tab, "gmt_create");
        infoData.leaderUserId = CommonUtils.GetVal<Int32>(tab, "user_id");
        Hashtable subtable = CommonUtils.GetVal<Hashtable>(tab, "family_data_json");
        //有个别人报错，此处诊断log
        if (subtable == null)
        {
            DebugTool.LogError("=============================数据为空：" + infoData.id + ", name:" + infoData.name);
            // This early return also skips tree, shop and position parsing and the FamilyDto step.
            return infoData;
        }
        infoData.headVer = CommonUtils.GetVal<Int32>(subtable, "head_img_ver", infoData.headVer);
        infoData.headUrl = CommonUtils.GetVal<string>(subtable, "head_img", infoData.headUrl);
        infoData.headUrl = CommonUtils.URLDecode(infoData.headUrl);
        infoData.memNub = CommonUtils.GetVal<Int32>(subtable, "mem_data_cnt", infoData.memNub);

        // nick_name and declaration are replaced only when present, and are then Base64-decoded.
        if (subtable.ContainsKey("nick_name"))
        {
            infoData.leaderUserName = CommonUtils.GetVal<string>(subtable, "nick_name", infoData.leaderUserName);
            infoData.leaderUserName = CommonUtils.Base64Decode(infoData.leaderUserName);
        }
        if (subtable.ContainsKey("declaration"))
        {
            infoData.declaration = CommonUtils.GetVal<string>(subtable, "declaration", infoData.declaration);
            infoData.declaration = CommonUtils.Base64Decode(infoData.declaration);
        }

        // Per-user tree fields are reset first. They are then filled from the entry keyed by the
        // current user's string id, if there is one; other members' entries are ignored.
        if (subtable.ContainsKey("tree"))
        {
            Hashtable treeTab = CommonUtils.GetVal<Hashtable>(subtable, "tree");
            infoData.waterAllCount = CommonUtils.GetVal<Int32>(treeTab, "all");
            string treeAllTimeStr = CommonUtils.GetVal<string>(treeTab, "all_time");
            infoData.treeRipeTime = CommonUtils.DateParse(treeAllTimeStr);
            infoData.waterCount = 0;
            infoData.todayWaterCount = 0;
            infoData.waterTime = DateTime.MinValue;
            infoData.harvest = false;
            if (treeTab != null && treeTab.ContainsKey(UserMgr.i.MyUserData.strUserId))
            {
                Hashtable myTreeTab = CommonUtils.GetVal<Hashtable>(treeTab, UserMgr.i.MyUserData.strUserId);
                if (myTreeTab != null)
                {
                    infoData.waterCount = CommonUtils.GetVal<Int32>(myTreeTab, "water_cnt");
                    string waterTimeStr = CommonUtils.GetVal<string>(myTreeTab, "water_time");
                    infoData.waterTime = CommonUtils.DateParse(waterTimeStr);
                    // A count from an earlier day is discarded. For example, water_time yesterday
                    // with water_today_cnt 3 gives todayWaterCount 0.
                    if (CommonUtils.IsSameDay(infoData.waterTime, BaseData.nowServerDateTime))
                    {
                        infoData.todayWaterCount = CommonUtils.GetVal<Int32>(myTreeTab, "water_today_cnt");
                    }
                    else
                    {
                        infoData.todayWaterCount = 0;
                    }
                    infoData.harvest = CommonUtils.GetVal<Int32>(myTreeTab, "harvest") == 1;
                }
            }
        }
        else
        {
            infoData.waterAllCount = 0;
            infoData.waterCount = 0;
            infoData.harvest = false;
            infoData.treeRipeTime = DateTime.MaxValue;
        }

        infoData.shopLv = CommonUtils.GetVal<Int32>(subtable, "shop_level", infoData.shopLv);
        infoData.storageLv = CommonUtils.GetVal<Int32>(subtable, "storage_level", infoData.storageLv);
        infoData.storageMoneyContributionLimit = CommonUtils.GetVal<Int32>(subtable, "contribution_limit", infoData.storageMoneyContributionLimit);
        string position = CommonUtils.GetVal<string>(subtable, "position");
        if (!CommonUtils.IsEmpty(position))
        {
            DebugTool.LogError("=============================数据：" + infoData.id + ", name:" + infoData.name + ", 职位：" + position);
            // positionName keeps the decoded text, whose '|'-separated parts are themselves Base64
            // and are decoded again below.
            infoData.positionName = CommonUtils.Base64Decode(position);
            string[] positionNames = infoData.positionName.Split('|');
            //默认两个族长，所以职位ID从6开始
            for (int i = 0; i < positionNames.Length; i++)
            {
                // Maps indexes to position ids in descending order: i 0 gives 6, 1 gives 5, down
                // to 5 giving 1, and 6 wraps back to 6, so a seventh name overwrites the first.
                // Each name is written onto the object FamilyMgr returns, not onto infoData.
                int positionId = 6 - (i % 6);
                FamilyPosition p = FamilyMgr.i.GetFamilyPosition(positionId);
                if (p == null)
                {
                    DebugTool.LogError("=============================职位数据为空：" + infoData.id + ", name:" + infoData.name + ", 职位：" + positionId);
                    continue;
                }
                p.name = CommonUtils.Base64Decode(positionNames[i]);
            }
           
        }

        Hashtable shopTab = CommonUtils.GetVal<Hashtable>(subtable, "shop_data");
        if (shopTab != null)
        {
            // Maps each key under item_id to itself, so the dictionary works as a set of item ids.
            // It is cleared only when shop_data is present.
            infoData.shopDataDict.Clear();
            Hashtable itemTab = CommonUtils.GetVal<Hashtable>(shopTab, "item_id");
            if (itemTab != null)
            {
                foreach (string key in itemTab.Keys)
                {
                    infoData.shopDataDict[key] = key;
                }
            }
            infoData.shopFreshTime = CommonUtils.GetVal<DateTime>(shopTab, "shop_fresh_time");
        }
        // Reached only when family_data_json was present, because of the earlier return.
        if (familyDto != null)
        {
            FamilyMgr.i.ParseFamilyMem(familyDto);
            FamilyMgr.i.ParseFamilyNotice(familyDto);
            FamilyMgr.i.ParseFamilyMsgBorad(familyDto);
            FamilyMgr.i.ParseFamilyDynamic(familyDto);
            FamilyMgr.i.ParseFamilyRequest(familyDto);
        }
        return infoData;
    }
}

public class FamilyLevel
{
    public int id = 0;
    public string name;
    /// <summary>
    /// u16 总人数上限
    /// </summary>
    public int total_num = 0;
    public int leader = 0;
    public int sub_leader = 0;//； /  u8 副族长数量上限；  
    public int mem_one = 0;//； /  u8 一阶成员数量上限；  
    public int mem_two = 0;//；  u8 二阶成员数量上限；  
    public int mem_three = 0;//； /  u8 三阶成员数量上限；  
    public int mem_normal = 0;//； /  u8 普通成员数量上限；   
    /// <summary>
    /// u32 升级到此等级所需的捐赠的黑币（黑变白后的数量）
    /// </summary>
    public int money = 0;
    /// <summary>
    /// u8 升级到此等级所需要的成员平均每日的活跃度
    /// </summary>
    public int liveness = 0;
    /// <summary>
    /// 是否是最高级
    /// </summary>
    private bool _isTop = false;
    /// <summary>
    /// Write-only. Only the value 2 marks the top level, e.g. Top = 1 leaves IsTop false, and each
    /// assignment overwrites the flag.
    /// </summary>
    public int Top
    {
        set
        {
            _isTop = value == 2;
        }
    }

    public bool IsTop
    {
        get
        {
            return _isTop;
        }
    }

    public override string ToString()
    {
        return string.Format("id:{0}, name:{1}, total_num:{2}, leader:{3}, sub_leader:{4},mem_one:{5},mem_two:{6}, mem_three:{7},mem_normal:{8},money:{9}, liveness:{10},_isTop:{11}"
            , id, name, total_num, leader, sub_leader, mem_one, mem_two, mem_three, mem_normal, money, liveness, IsTop);
    }
}

/// <summary>
/// FamilyInfoData.Parse can overwrite name with a decoded server position name; initName is not set
/// by the code here.
/// </summary>
public class FamilyPosition
{
    public int id = 0;
    public string name;            // base64 * 职位命名
    public string initName;        
    public int limit_level = 0;         // uint:8 * 可以获取此职位的族长等级要求
    public int limit_liveness = 0;      // uint:8 * 可以获取此职位的昨日活跃度要求
    public int limit_donate_money = 0;  // uint:32 * 可以获取此职位对金额捐赠的要求，是否需要操作捐赠
    public int limit_num = 0;           // uint:8 * 可以指定此职位的上限人数的职位数量

    /// <summary>
    /// Keyed by power id. AddPower ignores null and replaces any entry with the same id.
    /// </summary>
    private Dictionary<int, FamilyPower> powers2Id = new Dictionary<int, FamilyPower>();

    public void AddPower(FamilyPower power)
    {
        if (power == null)
        {
            return;
        }
        powers2Id[power.id] = power;
    }

    /// <summary>
    /// Compares the enum's integer value with the stored FamilyPower ids.
    /// </summary>
    public bool ContainsPower(FamilyPowerEnum power)
    {
        return powers2Id.ContainsKey((int)power);
    }

    public override string ToString()
    {
        return string.Format("id:{0}, name:{1}, limit_level:{2}, limit_liveness:{3}, donate_money:{4},limit_num:{5}"
            , id, name, limit_level, limit_liveness, limit_donate_money, limit_num);
    }
}

public class FamilyPower
{
    public int id;
    public string name;                 // base64 * 权限命名
    public int limit_position;          // uint:8 * 拥有此权限的职位
    public int limit_level;             // uint:8 * 拥有此权限的最小等级限制
    public int limit_liveness;          // uint:8 *
    public int donate_money;            // uint:32 * 对金额捐赠的等级     黑白币的捐赠要求
    public int limit_num;               // uint:8 *换上此权限的职位上限

    public override string ToString()
    {
        return string.Format("id:{0}, name:{1}, limit_position:{2}, limit_level:{3}, limit_liveness:{4}, donate_money:{5},limit_num:{6}"
            , id, name, limit_position, limit_level, limit_liveness, donate_money, limit_num);
    }
}

public class FamilyStorageLevel
{
    public int id;
    public string name;
    public int money;                         // uint:32      总贡献度
    public int familyLv;                // uint:8       家族等级
    public int cellNum;             // uint:8       开启格子数量
    public bool isTop;                  //          最高等级

    /// <summary>
    /// Omits money and isTop.
    /// </summary>
    public override string ToString()
    {
        return string.Format("id:{0}, name:{1}, familyLv:{2}, cellNum:{3}", id, name, familyLv, cellNum);
    }
}

/// <summary>
/// SetToNull does not set anything to null. It stamps receiveTime with local time and empties the
/// same list instance.
/// </summary>
public class CacheListData{

    /// <summary>
    /// Defaults to DateTime.MinValue until SetToNull stamps it.
    /// </summary>
    public DateTime receiveTime = new DateTime();
    public List<YxWrapItemData> datas = new List<YxWrapItemData>();

    public void SetToNull()
    {
        this.receiveTime = System.DateTime.Now;
        this.datas.Clear();
    }
}
