using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A player's record: the own one is UserMgr.MyUserData, filled from the "user_data" of the user
/// reply (UserMgr.ParseUserData).
/// </summary>
public class UserData
{
    /// <summary>
    /// The seconds online each online package needs, by package id; the last entry follows the
    /// last package, so a package is still to come while the id is below it.
    /// </summary>
    public static int[] NEED_TIME_ARR = new int[] { 300, 600, 1200, 1800, 3600, 0 };

    public int userId;
    public string m_NickName;
    public int m_nLv;
    /// <summary>
    /// The experience the player has toward the next level (exp); picked-up experience adds to it
    /// (PetCareMgr.AddUserExp).
    /// </summary>
    public int exp;
    public int m_nGender;
    public string m_strHeadImg;
    public int m_nHeadImgVer;
    public int nPlate;
    public int VipLevel;
    /// <summary>
    /// The bones the player has charged in all (vip_bone); it unlocks the first-charge packages.
    /// </summary>
    public int VIPBoneNum;
    /// <summary>
    /// The level of the extreme VIP card (vip_extreme), 0 without one; it gives the shop's bigger
    /// discounts.
    /// </summary>
    public int ExtremeVIP;
    /// <summary>
    /// Until when the extreme VIP card lasts (vip_extreme_expire, as the server writes it).
    /// </summary>
    public string VipExtremeCardExpire = string.Empty;
    public MoneyData moneyData = new MoneyData();

    public int Power;
    public int StrokeCoins;
    public int nIsOpenedVipPackage;
    public int loginAwardsTimes;
    public int vipDailyMLXC;
    public int vipDailyYGDF;
    public int nIsGotVipEnergy;
    public int QuestionMarkCnt;
    public int TreasureCaseCnt;
    public string monthLoginDaysReward = string.Empty;

    public DateTime doubleExpEndTime;
    public DateTime careRobotEndTime;
    /// <summary>
    /// The care robot hired until careRobotEndTime (care_robot_type).
    /// </summary>
    public CareRobotType careRobotType;
    public DateTime guardRobotEndTime;
    /// <summary>
    /// The guard robot hired until guardRobotEndTime (guard_robot_type).
    /// </summary>
    public GuardRobotType guardRobotType;

    /// <summary>
    /// The guard robot's time is over: it keeps no one from the house.
    /// </summary>
    public bool IsGuardRobotOverrude
    {
        get { return guardRobotEndTime <= Com.Zalsafen.Common.Data.BaseData.nowServerDateTime; }
    }

    public string m_nSign = string.Empty;
    public string m_nAddress = string.Empty;
    public string m_Birthday = string.Empty;
    public string m_strFamilyName = string.Empty;
    /// <summary>
    /// The nickname has been changed before.
    /// </summary>
    public bool changeName;
    public int maxAdoptNumber;

    /// <summary>
    /// The most times the player's pet has headed the ball in one game (max_ball_play_count).
    /// </summary>
    public int MaxBallPlayCount;

    /// <summary>
    /// The player's pets (GetAllMyPetDatas).
    /// </summary>
    private List<PetData> petDatas = new List<PetData>();

    public bool isStar5;
    public bool showGiftPackage;
    public int onlinePackageId;
    public int onlineLeftSenconds;

    public bool isActOnlinePackage
    {
        get
        {
            return onlinePackageId < NEED_TIME_ARR.Length - 1;
        }
    }

    /// <summary>
    /// The fields of the record's table; the nick name comes Base64-encoded, the head image
    /// URL-encoded.
    /// </summary>
    public void Parse(Hashtable table)
    {
        userId = table.GetVal<int>("user_id");
        m_NickName = table.GetVal<string>("nick_name").Base64Decode();
        m_nLv = table.GetVal<int>("lv");
        exp = table.GetVal<int>("exp");
        m_nGender = table.GetVal<int>("user_gender");
        m_strHeadImg = table.GetVal<string>("head_img").URLDecode();
        m_nHeadImgVer = table.GetVal<int>("head_img_ver");
        nPlate = table.GetVal<int>("plate");
        VipLevel = table.GetVal<int>("vip_level");
        VIPBoneNum = table.GetVal<int>("vip_bone");
        ExtremeVIP = table.GetVal<int>("vip_extreme");
        VipExtremeCardExpire = table.GetVal<string>("vip_extreme_expire", string.Empty);
        Power = table.GetVal<int>("power");
        StrokeCoins = table.GetVal<int>("stroke_coins");
        isStar5 = table.GetVal<bool>("is_star5");
        showGiftPackage = table.GetVal<bool>("show_gift_package");
        onlinePackageId = table.GetVal<int>("online_package_id");
        onlineLeftSenconds = table.GetVal<int>("online_left_seconds");
        doubleExpEndTime = CommonUtils.DateParse(table.GetVal<string>("double_exp_end_time"));
        careRobotEndTime = CommonUtils.DateParse(table.GetVal<string>("care_robot_end_time"));
        careRobotType = (CareRobotType)table.GetVal<int>("care_robot_type");
        ParsePets(table.GetVal<Hashtable>("pets_data"));
        guardRobotEndTime = CommonUtils.DateParse(table.GetVal<string>("guard_robot_end_time"));
        guardRobotType = (GuardRobotType)table.GetVal<int>("guard_robot_type");
        FreshMoney(table.GetVal<Hashtable>("money_data"));
        m_nSign = table.GetVal<string>("sign", string.Empty).Base64Decode();
        m_nAddress = table.GetVal<string>("address", string.Empty).Base64Decode();
        m_Birthday = table.GetVal<string>("birthday", string.Empty);
        m_strFamilyName = table.GetVal<string>("family_name", string.Empty).Base64Decode();
        changeName = table.GetVal<bool>("change_name");
        maxAdoptNumber = table.GetVal<int>("max_adopt_num");
        MaxBallPlayCount = table.GetVal<int>("max_ball_play_count");
        tradePwd = table.GetVal<string>("trade_pwd", string.Empty);
        LastTradeDateTime = CommonUtils.DateParse(table.GetVal<string>("last_trade_time"));
        MaxPower = table.GetVal<int>("max_power", 100);
        familyBuyed.Clear();
        Hashtable familyBuy = table.GetVal<Hashtable>("family_buy");
        if (familyBuy != null)
        {
            foreach (object itemId in familyBuy.Keys)
            {
                familyBuyed.Add(itemId.ToString());
            }
        }
    }

    /// <summary>
    /// The most energy (Power) the player can have.
    /// </summary>
    public int MaxPower;

    /// <summary>
    /// The family shop's items the player has bought (each once).
    /// </summary>
    private HashSet<string> familyBuyed = new HashSet<string>();

    public bool IsFamilyBuyed(string itemId)
    {
        return familyBuyed.Contains(itemId);
    }

    public void SetFamilyBuyed(string itemId)
    {
        familyBuyed.Add(itemId);
    }

    /// <summary>
    /// The pet the player has chosen (GlobalParameters.CurSelectedMyPetData); the first pet until
    /// one is chosen.
    /// </summary>
    public PetData CurSelPetData
    {
        get
        {
            if (curSelPetData == null && myPets.Count > 0)
            {
                curSelPetData = myPets[0];
            }
            return curSelPetData;
        }
        set
        {
            curSelPetData = value;
        }
    }

    private PetData curSelPetData;

    /// <summary>
    /// The MD5 hash of the market's trade password, empty when none is set.
    /// </summary>
    public string tradePwd = string.Empty;

    /// <summary>
    /// When the player last put a listing up for the fee in coins (open once a day, TradeLogic).
    /// </summary>
    public DateTime LastTradeDateTime;

    /// <summary>
    /// Whether the password is the trade password.
    /// </summary>
    public bool IsCorrectTradePwd(string pwd)
    {
        return CommonUtils.Md5(pwd) == tradePwd;
    }

    /// <summary>
    /// The player's id as text.
    /// </summary>
    public string strUserId
    {
        get
        {
            return userId.ToString();
        }
    }

    /// <summary>
    /// No plate number has been given to the player yet.
    /// </summary>
    public bool isInvalidPlate
    {
        get
        {
            return nPlate <= 0;
        }
    }

    /// <summary>
    /// The head image's file, relative to the writable folder and the download server: the
    /// picture the player last chose, before it is given a version.
    /// </summary>
    public string DftHeadImgPath
    {
        get
        {
            return "head/" + userId + ".jpg";
        }
    }

    /// <summary>
    /// Where a newly chosen head image is written before its upload (the unversioned file).
    /// </summary>
    public string DftNextVerHeadImgPath
    {
        get
        {
            return DftHeadImgPath;
        }
    }

    /// <summary>
    /// The head image of the current version (m_nHeadImgVer).
    /// </summary>
    public string HeadImgVerPath
    {
        get
        {
            return "head/" + userId + "_" + m_nHeadImgVer + ".jpg";
        }
    }

    /// <summary>
    /// The large head image, shown to other players.
    /// </summary>
    public string DftHeadImgBigPath
    {
        get
        {
            return "head/" + userId + "_big.jpg";
        }
    }

    /// <summary>
    /// The player's pets; PetData holds no state that either filter reads, so every pet is in.
    /// </summary>
    public List<PetData> GetAllMyPetDatas(bool isInStorage, bool isVisible)
    {
        return new List<PetData>(myPets);
    }

    private System.Collections.Generic.List<PetData> myPets = new System.Collections.Generic.List<PetData>();

    /// <summary>
    /// The player's pets that show (GetAllMyPetDatas's visible ones).
    /// </summary>
    public List<PetData> GetAllVisablePetDatas(bool isInStorage)
    {
        return GetAllMyPetDatas(isInStorage, true);
    }

    /// <summary>
    /// The player's pets a storage screen lists: those carried and those in that storage (its store
    /// code, PetData.store).
    /// </summary>
    public List<PetData> GetAllMyVisiblePetDatasForStorage(int store)
    {
        return myPets.FindAll(p => !p.IsInStorage() || p.store == store);
    }

    /// <summary>
    /// A pet of the player's.
    /// </summary>
    public void AddPetData(PetData petData)
    {
        if (!HasPets(petData.m_PetId))
        {
            myPets.Add(petData);
        }
        Com.Zalsafen.Game.Manager.PetDataMgr.i.AddPetData(petData);
    }

    /// <summary>
    /// Whether the player has the pet of that id.
    /// </summary>
    public bool HasPets(int petId)
    {
        return myPets.Exists(p => p.m_PetId == petId);
    }

    /// <summary>
    /// The money a reply's "money_data" holds (CallFunctions.DoProcessEnd after each reply).
    /// </summary>
    public void FreshMoney(Hashtable table)
    {
        moneyData.ParseData(table);
    }
    /// <summary>
    /// The player's pets from the user record's "pets_data" (a table of pet tables by their keys).
    /// </summary>
    private void ParsePets(Hashtable pets)
    {
        if (pets == null)
        {
            return;
        }
        foreach (DictionaryEntry entry in pets)
        {
            PetData petData = Com.Zalsafen.Game.Manager.PetDataMgr.i.ParsePetData(entry.Value as Hashtable, false);
            if (petData != null)
            {
                AddPetData(petData);
            }
        }
    }

    /// <summary>
    /// The pet leaves the player (released or sold).
    /// </summary>
    public void RemovePetData(PetData petData)
    {
        if (petData != null)
        {
            myPets.RemoveAll(p => p.m_PetId == petData.m_PetId);
        }
    }

    /// <summary>
    /// Whether the pet of that id is one of the player's.
    /// </summary>
    public bool ContainsMyPet(int petId)
    {
        return HasPets(petId);
    }
}
