/*
 * Boots and keeps running the game's single global object. Awake builds the network client, loads
 * language and config text, routes client events and server action names to handlers, and starts
 * timers that InvokeRepeating calls by method name. Start opens the loading UI and adds a
 * 0.1-second network pump. The timers tick a local copy of server time every second, ping and
 * apply daily resets about once a minute, and count down the online package timer. The focus flag,
 * set by OnApplicationFocus, lowers both frame rate and ping frequency while the app is in the
 * background.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Action;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/*
 *  启动游戏全局类
 */
public class Global : YxBaseUI
{
    public ImmortalObjects immortal;
    public UIParent uiParent;
    public PetAICtrl petAICtrl;
    public Font[] fontArr;
    public Font dftFont;
    /// <summary>
    /// Unity's LocationInfo is a struct, so until a real fix arrives this holds zero coordinates.
    /// PingPong1Min treats zero as "no location yet".
    /// </summary>
    public LocationInfo locationInfo;

	public Material expireMat;
	/// <summary>
	/// A 1x1 black texture that Awake builds once and keeps for other code to reuse.
	/// </summary>
	[HideInInspector]public Texture picBlcakTt;

    /// <summary>
    /// Set at the start of Awake, so Global.i is null for any caller that runs before this object
    /// has awoken.
    /// </summary>
    private static Global _i;
    /// <summary>
    /// Mirrors the latest OnApplicationFocus value. PingPong1Min reads it to pick how often to run.
    /// </summary>
    public bool focus = true;
    /// <summary>
    /// Counts PingPong1Min calls, including calls that return early. The modulo checks against it
    /// give the 2-, 5- and 10-call periods.
    /// </summary>
    private long pingPongCnt = 0;
    /// <summary>
    /// Zero means "not started". FreshOnlinePackageTime seeds it on its first pass and then
    /// measures one-second steps from it.
    /// </summary>
    private float preTime = 0f;
    private float waitTime = 60f;

    /// <summary>
    /// When set, the next one-second tick is used up without advancing BaseData.nowServerDateTime,
    /// and the flag is cleared.
    /// </summary>
    public bool hasChangeServerTime = false;


    public static Global i
    {
        get { return _i; }
    }


    /// <summary>
    /// Order matters here. The client must be stored in GameBridge before BindEvents adds listeners
    /// to it. The config fields must be filled before yc.Init receives yxCfgData. ParsePreXML runs
    /// first, so the language cfg text is already on YxCfgMgr when the client initialises.
    /// </summary>
    public void Awake()
    {
        _i                      = this;
        // Keeps this object alive across scene loads. GC relies on this when it moves House under
        // this transform before loading Preload.
        DontDestroyOnLoad(this);
        DebugTool.Init();
        bool releaseMode = false;

        releaseMode = releaseMode && Debug.isDebugBuild;
        YxClient yc = new YxClient(releaseMode);
        GameBridge.yxClient = yc;

        this.SysSettings();
        this.InitLanAndFont();
        this.ParsePreXML();
        YxCfgMgr.i.yxCfgData.systemLanguage = Application.systemLanguage;
        DebugTool.Log(Application.systemLanguage);
        // These strings must match this GameObject's name and the public NativeCallBack method, so
        // native code can address this object by name.
        YxCfgMgr.i.yxCfgData.globalGameObjectName = "Global";
        YxCfgMgr.i.yxCfgData.globalNativeCallbackName = "NativeCallBack";
        YxCfgMgr.i.yxCfgData.global = this.transform;
        yc.Init(YxCfgMgr.i.yxCfgData);
        this.BindEvents();
        this.BindActions();
        FileMgr.i.AddFile("account", YxPlat.rwPath + "account");

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only the iOS player initialises PlatformMgr here, with an empty id and no arguments.
            PlatformMgr.GetInstance().Init(string.Empty, new string[0]);
        }

        // InvokeRepeating finds these methods by their string names, so renaming PingPong1Min or
        // PingPong1Sencond silently stops the timers. Both first run one second after Awake.
        this.InvokeRepeating("PingPong1Min", 1f, 60);//平均一分钟执行一次ping
        this.InvokeRepeating("PingPong1Sencond", 1f, 1f);

        DebugTool.Log("[Global.Awake] systemInfo : " + YxPlat.GetSystemInfo());
        // Asks the platform for the last known coordinates. LastLocationCall receives the answer
        // asynchronously.
        YxPlat.GetLastLocation(LastLocationCall);

        GameBridge.actionMgr.doProcessEnd = CallFunctions.DoProcessEnd;
        picBlcakTt = GameTool.Bld1PxTt(Color.black);
    }

    /// <summary>
    /// Opens the speech UI only if none exists, then mutes music and effects before starting the
    /// native listener. savePath can be null.
    /// </summary>
    public void CallFlyOpen(string savePath = null)
    {
        if (null == SoundSpeakUI.i)
        {
            SoundSpeakUI.Open();
        }

        CloseAudio();
        YxPlat.CallFlyTeckNative("OpenListener", savePath);
  
    }

    /// <summary>
    /// Waits half a second, then restores the audio flags from saved preferences.
    /// </summary>
    public IEnumerator RecoverMusic()
    {
        yield return new WaitForSeconds(0.5f);
        InitAudioFactory();
    }

    public void InitAudioFactory()
    {
        // A missing preference counts as 1, so sound starts on. Any stored value above zero means
        // on; zero or less means off.
        int musicSetting = UnityTools.HasPlayerPrefs("IsPlaySound") == true ? UnityTools.GetPlayerPrefsInt("IsPlaySound") : 1;

        int effectSetting = UnityTools.HasPlayerPrefs("IsPlayEffect") == true ? UnityTools.GetPlayerPrefsInt("IsPlayEffect") : 1; 
        bool isMusicOn = musicSetting > 0;

        bool isEffectOn = effectSetting > 0;

        AudioFactory.m_bSoundPlay = isEffectOn;
        AudioFactory.m_bMusicPlay = isMusicOn;
    }

    /// <summary>
    /// Only clears the two flags. Nothing is stored, so InitAudioFactory later brings back the
    /// player's saved choice.
    /// </summary>
    public void CloseAudio()
    {
        AudioFactory.m_bSoundPlay = false;
        AudioFactory.m_bMusicPlay = false;
    }

    /**************************************************/
    // 得到系统最近发送的坐标信息

    void LastLocationCall(LocationInfo info,object param)
    {
        DebugTool.Log("[Global.LastLocationCall] info lat:" + info.latitude + ", lng:" + info.longitude);
        // A fix with either coordinate at exactly zero is dropped. The stored location stays
        // unset, which lets PingPong1Min keep asking for one.
        if (info.latitude == 0 || info.longitude == 0)
        {
            return;
        }


        // The weather lookup is triggered only from a location that passed the check above.
        locationInfo = info;

        WeatherMgr.i.RequestWoeid(locationInfo.latitude, locationInfo.longitude);
    }

    public void Start()
    {
        // LoadUI is added to the top layer before music starts, so the loading screen appears with
        // the loading track.
        this.InitUI();

        InitAudioFactory();
        AudioFactory.i.PlayMusic("Audio/Music/loading");

        // PetCareMgr runs its own per-second loop as a coroutine. It stops when this component is
        // destroyed or disabled.
        StartCoroutine(PetCareMgr.i.UpdateEverySec());

        // The network pump starts with no delay and repeats every 0.1 seconds, again looked up by
        // method name.
        InvokeRepeating("FixedNetUpdate", 0f, 0.1f);
    }

    void OnApplicationQuit()
    {
        DebugTool.Log("[Global.OnApplicationQuit] start .");
        GameBridge.yxClient.socketManager.DisConnect();
    }

    void OnApplicationFocus(bool focus)
    {
        DebugTool.LogError("[Global.OnApplicationFocus] focus : ", focus);

        // The stored flag is read later by PingPong1Min. The frame rate change below takes effect
        // at once.
        this.focus = focus;

        if (focus)
        {
            Application.targetFrameRate = 50;
        }
        else
        {
            Application.targetFrameRate = 1;
        }
    }

    private void InitUI()
    {
        #region UI
        UIParent.AddUIToLayer<LoadUI>(UILayerDef.TopLayer);

        #endregion
    }

    private void TestSocket()
    {

        GameBridge.yxClient.socketManager.Connect("192.168.1.189", 9933);
    }

    /// <summary>
    /// Runs every 60 seconds. The count always advances, but when unfocused only every tenth call
    /// does any work. For example, at calls 10, 20 and 30 the body runs about every ten minutes.
    /// </summary>
    private void PingPong1Min()        //ping 一分钟
    {
        DebugTool.LogError("[Global.PingPong1Min] time : ", Time.realtimeSinceStartup);


        #region 频率上下线控制
        pingPongCnt++;

        if (focus)
        {
            // Resets the wait time whenever the app is focused.
            waitTime = 60f;
        }
        else
        {
            if (pingPongCnt % 10 != 0)
                return;

        }
        #endregion


        #region 如果第一次清洁大街经纬度不存在，则频繁发送获取坐标
        // On the street while focused: if there is still no usable location, the request repeats
        // on every even call, about every two minutes. Once a location exists, it repeats only on
        // calls divisible by 10.
        if (GlobalParameters.CurLocation == Location.Street && focus)
        {
            //clean street ping more frequently
            if ((pingPongCnt % 2) == 0 && (locationInfo.latitude == 0 || locationInfo.longitude == 0))
            {
                YxPlat.GetLastLocation(LastLocationCall);
            }
            else if((pingPongCnt % 10) == 0)
            {
                YxPlat.GetLastLocation(LastLocationCall);
            }
        }

        #endregion

        // Nothing below runs until the client reports entering the game. The count above still
        // advances.
        if (GameBridge.yxClient.IsEnterGame == false)
            return;

        CallFunctions.CmCheck();
        CallFunctions.PingPongData();

        // Every call divisible by 10 is also divisible by 5, so this branch also runs each time
        // the unfocused path gets through. At count 10, for example, Power goes up by one.
        if ((pingPongCnt % 5) == 0)     //5分钟补一次体力
        {
            UserMgr.i.MyUserData.Power ++;

            // The day change is found by comparing day-of-year of the last checked server date
            // with the current one. The daily counters and allowances below are then reset.
            if (BaseData.preChkDayServerDateTime.DayOfYear != BaseData.nowServerDateTime.DayOfYear)
            {
                UserMgr.i.MyUserData.StrokeCoins = 400;
                UserMgr.i.MyUserData.nIsOpenedVipPackage = 0;
                UserMgr.i.MyUserData.loginAwardsTimes = 0;
                UserMgr.i.MyUserData.vipDailyMLXC = 0;
                UserMgr.i.MyUserData.vipDailyYGDF = 0;
                UserMgr.i.MyUserData.nIsGotVipEnergy = 0;
                UserMgr.i.MyUserData.QuestionMarkCnt = 0;
                UserMgr.i.MyUserData.TreasureCaseCnt = 0;
                 
                
                // A month change clears the monthly login reward record as well, and it is checked
                // only inside a day change.
                if (BaseData.preChkDayServerDateTime.Month != BaseData.nowServerDateTime.Month)
                {
                    UserMgr.i.MyUserData.monthLoginDaysReward = string.Empty;
                }

                // Storing the current date makes the reset happen once per day change.
                BaseData.preChkDayServerDateTime = BaseData.nowServerDateTime;
            }
        }
    }

    private void SysSettings()
    {
        if (DebugTool.isDebugBuild)
        {
            // In debug builds every Unity log line goes to HandleLog. Exit removes this handler
            // again.
            Application.logMessageReceived += HandleLog;
        }
        else
        {
        }

        // Keeps the app running while in the background, so the InvokeRepeating timers and the
        // server clock keep ticking.
        Application.runInBackground = true;
        Application.targetFrameRate = 50;

        // Allows only the two landscape orientations.
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    private void HandleLog(string log, string trace, LogType type)
    {
        // Warnings, errors, asserts and exceptions get a blank line and then their stack trace.
        // Plain Log messages are written without one.
        if (type != LogType.Log)
        {
            log = log + "\n" + "\n" + trace;
        }

        Debuger.WriteLog(YxPlat.rwLogPath, type, log);
    }

    /// <summary>
    /// Maps each action name to the Action type registered under it.
    /// </summary>
    private void BindActions()
    {
        GameBridge.actionMgr.AddAction("login", typeof(LoginAction));
        GameBridge.actionMgr.AddAction("user", typeof(UserAction));
        GameBridge.actionMgr.AddAction("ping_pong", typeof(PingPongAction));
        GameBridge.actionMgr.AddAction("pets", typeof(PetAction));
        GameBridge.actionMgr.AddAction("practice", typeof(PracticeAction));
        GameBridge.actionMgr.AddAction("inter", typeof(InterAction));
        GameBridge.actionMgr.AddAction("shop", typeof(ShopAction));
        GameBridge.actionMgr.AddAction("bag", typeof(BagAction));
        GameBridge.actionMgr.AddAction("bag_idx", typeof(BagIdxAction));
        GameBridge.actionMgr.AddAction("park", typeof(ParkAction));
        GameBridge.actionMgr.AddAction("street", typeof(StreetAction));
        GameBridge.actionMgr.AddAction("frd", typeof(FrdAction));
        GameBridge.actionMgr.AddAction("chat", typeof(ChatAction));
        GameBridge.actionMgr.AddAction("charm", typeof(CharmAction));
        GameBridge.actionMgr.AddAction("minigame", typeof(MiniGameAction));
        GameBridge.actionMgr.AddAction("gift", typeof(GiftAction));
        GameBridge.actionMgr.AddAction("gg", typeof(PublicNoticeAction));
        GameBridge.actionMgr.AddAction("msg_board", typeof(MsgBoradAction));
        GameBridge.actionMgr.AddAction("msg", typeof(FreshNewsAction));
        GameBridge.actionMgr.AddAction("bty", typeof(BeautyAction));
        GameBridge.actionMgr.AddAction("race", typeof(RaceAction));
        GameBridge.actionMgr.AddAction("baby", typeof(BabyAction));
        GameBridge.actionMgr.AddAction("login_reward", typeof(LoginAwardsAction));
        GameBridge.actionMgr.AddAction("task", typeof(TaskAction));
        GameBridge.actionMgr.AddAction("achieve", typeof(AchievementAction));
        GameBridge.actionMgr.AddAction("find", typeof(FindPwdAction));
        GameBridge.actionMgr.AddAction("phb", typeof(PhbAction));
        GameBridge.actionMgr.AddAction("magical_chest", typeof(MagicalChestAction));
        GameBridge.actionMgr.AddAction("weather", typeof(WeatherAction));
        GameBridge.actionMgr.AddAction("shit", typeof(ShitAction));
        GameBridge.actionMgr.AddAction("trade", typeof(TradeAction));
        GameBridge.actionMgr.AddAction("travel", typeof(TravelAction));
        GameBridge.actionMgr.AddAction("family",typeof(FamilyAction));

        GameBridge.actionMgr.AddAction("activity", typeof(ActivityAction));
    }

    /// <summary>
    /// Routes each client event type to its static handler in CallFunctions. Called in Awake after
    /// the client exists and before yc.Init.
    /// </summary>
    private void BindEvents()
    {
        GameBridge.yxClient.AddEventListener(YxEventType.TIME_WRONG, CallFunctions.TimeWrong);
        GameBridge.yxClient.AddEventListener(YxEventType.HANDSHAKE, CallFunctions.HandShake);
        GameBridge.yxClient.AddEventListener(YxEventType.HANDSHAKE_NET, CallFunctions.HandShakeNative);
        GameBridge.yxClient.AddEventListener(YxEventType.UPDATEVER, CallFunctions.UpdateVer);
        GameBridge.yxClient.AddEventListener(YxEventType.HANDSHAKE_SUCC, CallFunctions.HandShakeSucc);
        GameBridge.yxClient.AddEventListener(YxEventType.UPDATEVERMUST, CallFunctions.UpdateVerMust);
        GameBridge.yxClient.AddEventListener(YxEventType.STOPSERVER, CallFunctions.StopServer);
        GameBridge.yxClient.AddEventListener(YxEventType.LOGIN_ANOTHER, CallFunctions.LoginAnother);
        GameBridge.yxClient.AddEventListener(YxEventType.LOADED_ROOT, CallFunctions.LoadedRoot);
        GameBridge.yxClient.AddEventListener(YxEventType.LOADED_ROOT_ONERES, CallFunctions.LoadedRootOneRes);
        GameBridge.yxClient.AddEventListener(YxEventType.LOAD_UPD_RES, CallFunctions.LoadUpdRes);
        GameBridge.yxClient.AddEventListener(YxEventType.PAY_SUCCESS, CallFunctions.PaySuccess);
        GameBridge.yxClient.AddEventListener(YxEventType.SMART_EVENT, CallFunctions.SmartEventCall);
        GameBridge.yxClient.AddEventListener(YxEventType.HTTPRESPONSE, CallFunctions.HttpResponse);
        GameBridge.yxClient.AddEventListener(YxEventType.NATIVE_LOGIN_CALLBACK, CallFunctions.PlatLoginCallBack);
        GameBridge.yxClient.AddEventListener(YxEventType.NATIVE_SWITCH_ACCOUNT_CALLBACK, CallFunctions.PlatSwitchAccountCallBack);
        GameBridge.yxClient.AddEventListener(YxEventType.WEBMULTCLIENT, CallFunctions.WebMultClient);
        GameBridge.yxClient.AddEventListener(YxEventType.UPLOADFILE, CallFunctions.UploadFile);
    }

    private void Test()
    {
    }

    private string LangFolder
    {
        get
        {
            // Lazily initialises language and platform codes when no language is set yet. This
            // keeps the property usable before InitLanAndFont.
            if (YxPlat.GetLang() == Lang.NULL)
            {
                YxPlat.InitLangAndPlatCode();
            }

            // Resource folders are the language enum's name in lower case, giving paths like
            // xml/lan/<name>/cfg.
            return YxPlat.GetLang().ToString().ToLower();
        }
    }

    private void InitLanAndFont()
    {
        YxPlat.InitLangAndPlatCode();
    }

    // 预先加载基本设置
    public void ParsePreXML()
    {
        // Loads only the language cfg and text tables needed at startup. ParseXML loads them again
        // along with every other table.
        DebugTool.Log("xml/lan/", LangFolder, "/cfg");
        YxCfgMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg");
        LangMgr.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/txt");
    }

    /// <summary>
    /// Assigns the raw text of each table to its manager. Paths under xml/lan/&lt;folder&gt; change
    /// with the language; the other paths are shared by all languages.
    /// </summary>
    public void ParseXML()
    {
        #region 预加载XML
        DebugTool.Log("xml/lan/" + LangFolder + "/cfg");
        YxCfgMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg");
        LangMgr.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/txt");
        ItemMgr.i.paintFindXml = UnityTools.GetResources<string>("xml/cfg_paint_find");
        ItemMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_item");
        ItemMgr.i.itemDesXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_item_des");
        ShopMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_shop");
        PracticeMgr.i.Xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_practice");
        InterMgr.i.Xml = UnityTools.GetResources<string>("xml/cfg_inter");
        MiniGameMgr.xml = UnityTools.GetResources<string>("xml/miniGames");
        MiniGameMgr.travelXml = UnityTools.GetResources<string>("xml/travelMiniGames");
        MiniGameMgr.storyXml = UnityTools.GetResources<string>("xml/miniStory");
        MiniGameMgr.processXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/miniStoryProcess");
        MiniGameMgr.optionXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/miniStoryOption");
        MiniGameMgr.consumeXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/miniStoryConsume");
        FireworksMgr.fireworkXml = UnityTools.GetResources<string>("xml/park_firework_cfg");
        FireworksMgr.fireworkEffectXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/park_firework_view_cfg");
        TradeMgr.xml = UnityTools.GetResources<string>("xml/marketFee");
        PetPrimpMgr.cfgXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_mlxc");
        SummerActivityMgr.xml = UnityTools.GetResources<string>("xml/summer_activity");
        CommonActivityMgr.xml = UnityTools.GetResources<string>("xml/cfg_activity");
        RaceMgr.Xml = UnityTools.GetResources<string>("xml/race");
        RaceMgr.xmlAward = UnityTools.GetResources<string>("xml/race_award");
        GiftMgr.i.Xml = UnityTools.GetResources<string>("xml/cfg_gift");
        PetTypeCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_pettype");
        PetPartCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_petpart");
        TaskMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_task");
        AchievementMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_achieve");
        UserGuideMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_userGuide");
        FacePrototypeTable.i.xml = UnityTools.GetResources<string>("xml/faceCfg");
        ParkLobbyHousePrototypeTable.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/parkLobbyHouseCfg");
        ParkFacilityCfg.i.xml = UnityTools.GetResources<string>("xml/facilityCfg");
        VipMgr.i.xml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_Vip");
        PetEffectMgr.xml = UnityTools.GetResources<string>("xml/cfg_pet_effects");
        PetGrowMgr.xml = UnityTools.GetResources<string>("xml/cfg_petgrow");
        AdressCfg.Instance.xml = UnityTools.GetResources<string>("xml/adress_cfg");
        LoginAwardsMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_login_awards");
        LoginAwardsMgr.i.XmlContinueAwards = UnityTools.GetResources<string>("xml/cfg_login_continue_awards");
        LoginAwardsMgr.i.chargeXML = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_charge_awards");
        LoginAwardsMgr.i.inviteXML = UnityTools.GetResources<string>("xml/cfg_invite_awards");
        LoginAwardsMgr.i.superInviteXML = UnityTools.GetResources<string>("xml/cfg_super_invite_awards");
        ParkMgr.i.parkInterXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/park_cfg");
        NAIAnimMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naianimation");
        NAIActionMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naiaction");
        NAIActionMgr.i.crossXML = UnityTools.GetResources<string>("xml/nai/cfg_naiaction_cross");
        NAIBehaviorMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naibehavior");
        NAIStateMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_naistate");
        NAIMgr.i.xml = UnityTools.GetResources<string>("xml/nai/cfg_nai");
        BubbleMgr.i.Xml = UnityTools.GetResources<string>("xml/cfg_bubble");

        FamilyMgr.i.XmlFamilyLevel = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_level");
        FamilyMgr.i.XmlFamilyPosition = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_position");
        FamilyMgr.i.XmlFamilyPower = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_power");
        FamilyMgr.i.XmlFamilyStorageLevel = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_family_storage_level");
        PetDonateMgr.blessingStageXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/donate_blessing_stage");
        PetDonateMgr.blessingTypeXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/donate_blessing_type");
        PetDonateMgr.jobXml = UnityTools.GetResources<string>("xml/donate_job");
        PetDonateMgr.blessingCompoundFeeXml = UnityTools.GetResources<string>("xml/donate_fee");
        PetDonateMgr.jobBlessingXml = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/donate_job_blessing");
        TravelMgr.i.XmlMapPositionCfg = UnityTools.GetResources<string>("xml/TravelScenePos");
        TravelMgr.i.XmlCountryCfg = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_travel_country");
        TravelMgr.i.XmlTravelItemCfg = UnityTools.GetResources<string>("xml/cfg_travel_item");
        TravelMgr.i.XmlScenePaintCfg = UnityTools.GetResources<string>("xml/TravelScenePaintCfg");
        TravelMgr.i.XmlTravelCombineItemCfg = UnityTools.GetResources<string>("xml/cfg_travel_combine");
        TravelMgr.i.XmlTravelMarkEventCfg = UnityTools.GetResources<string>("xml/lan/" + LangFolder + "/cfg_travel_mark_event_cfg");
        #endregion
    }

    public void Update()
    {
        // Any exception in the tip or item updates is logged as a warning and swallowed, so one
        // bad frame does not stop later frames.
        try
        {
            TipMgr.i.Update();
            ItemManager.Update();
        }
        catch (Exception e)
        {
            DebugTool.LogWarning("[Global.Update] exception : " + e.Message);
        }
    }

    private void FixedNetUpdate()
    {
        try
        {
            // The client's network update and the online package countdown share one try block. An
            // exception in the client update skips the countdown for that tick.
            GameBridge.yxClient.FixedUpdate();
            FreshOnlinePackageTime();
        }
        catch (Exception e)
        {
            DebugTool.LogError("[Global.FixedNetUpdate] exception : ", e.Message, e.StackTrace);
        }

        // Wraps after passing 6000, so the value stays in 0 to 6000. At one step per 0.1 seconds,
        // a full cycle takes about ten minutes.
        BasePetScript.showIdx ++;
        if (BasePetScript.showIdx > 6000)
        {
            BasePetScript.showIdx = 0;
        }
    }

    private void FreshOnlinePackageTime()
    {
        // The countdown runs only on that platform code, with the main UI open and the package
        // active.
        if (YxPlat.GetPlat() != "2301")
            return;

        if (MainUI.i == null)
            return;

        if (UserMgr.i.MyUserData.isActOnlinePackage == false)
            return;

        // The first qualifying call only records a start time, so the first decrement comes at
        // least one second later.
        if (preTime == 0)
        {
            preTime = Time.realtimeSinceStartup;
            return;
        }

        // Called every 0.1 seconds, so about nine of every ten calls return here.
        if (Time.realtimeSinceStartup - preTime < 1f)
            return;

        UserMgr.i.MyUserData.onlineLeftSenconds --;

        string str = "";

        // The reference time is renewed only while seconds remain. After reaching zero, preTime
        // stays put and later calls keep clamping to zero.
        if (UserMgr.i.MyUserData.onlineLeftSenconds > 0)
        {
            preTime = Time.realtimeSinceStartup;

            // Whole minutes are shown only when at least one remains. For example, 125 seconds
            // becomes 124 after the decrement, giving "2" minutes and 124 % 60 = 4 seconds. From
            // 59 seconds only the seconds part is shown.
            int t = UserMgr.i.MyUserData.onlineLeftSenconds / 60;

            if (t > 0)
            {
                str = t + "分";
            }
        }
        else
        {
            // Clamped at zero, and the main UI is told to turn the package on.
            UserMgr.i.MyUserData.onlineLeftSenconds = 0;
            MainUI.i.SetOnlinePackageON();
        }

        str = str + UserMgr.i.MyUserData.onlineLeftSenconds % 60 + "秒";

        MainUI.i.FreshOnlinePackageText(str);
    }

    /// <summary>
    /// Advances the local copy of server time by one second per call, about once per real second.
    /// </summary>
    private void PingPong1Sencond()
    {
        // The tick right after an outside change to the server time is skipped, and the flag is
        // cleared so later ticks count again.
        if (this.hasChangeServerTime)
        {
            this.hasChangeServerTime = false;
            return;
        }

        BaseData.nowServerDateTime = BaseData.nowServerDateTime.AddSeconds(1);
    }

    public void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // If the platform does not handle exit itself, a confirm dialog is shown with Exit as
            // its OK action. Otherwise the platform's own Exit is called.
            if (YxPlat.GetCurrentPlatform().PlatExit() == false)
                TipMgr.i.Confirm(LocalLang.EXIT_GAME_TITLE, LocalLang.EXIT_GAME, LocalLang.OKBTN, Exit, null, LocalLang.CANCEL, null);
            else
                YxPlat.GetCurrentPlatform().Exit();
        }

        // Only the lobby and yard scenes check whether the current pet is off screen.
        if (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.Yard)
        {
            camCheckCnt++;
            // The check runs on one LateUpdate in every 36. The counter resets when it fires.
            if (camCheckCnt < 36) return;
            camCheckCnt = 0;
            if (PetAICtrl.i.CurrPetAI != null)
            {
                // Viewport x is below 0 when the pet is left of the camera view and above 1 when
                // it is right of it. The matching side indicator is shown.
                var pos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToViewportPoint(PetAICtrl.i.CurrPetAI.transform.position);
                if (null != MainUI.i)
                {
                    MainUI.i.SetLeftFindPetsSprite(pos.x < 0);
                    MainUI.i.SetRightFindPetsSprite(pos.x > 1);
                }
            }
        }
    }

    private int camCheckCnt = 0;

    public void GCData()
    {

    }
    /// <summary>
    /// House is moved under this object, which was kept by DontDestroyOnLoad, so it survives the
    /// load of the Preload level. GCData is handed to PreLoadUI for its pre-awake call.
    /// </summary>
    public override void GC()
    {
        base.GC();

        if (House.i != null)
        {
            House.i.transform.parent = this.transform;
        }

        PreLoadUI.preAwakeCall = GCData;
        GameTool.LoadLevel("Preload");
    }

    private void OnDestroy()
    {
        // Releases the file manager's logout state and shuts down the log writer when this object
        // is destroyed.
        FileMgr.i.LogoutGC();
        Debuger.Exit();
    }

    public void Exit(object param)
    {
        GameTool.Exit();

        // Only that platform code also logs out of the platform on exit.
        if (YxPlat.GetPlat() == "2100")
        {
            YxPlat.GetCurrentPlatform().Logout();
        }

        Resources.UnloadUnusedAssets();

        // Matches the subscription made in SysSettings, so the handler is removed in the same
        // debug builds.
        if (DebugTool.isDebugBuild)
        {
            Application.logMessageReceived -= HandleLog;
        }
    }

    /// <summary>
    /// Entry point for strings that native code sends to this object. The string is parsed as JSON,
    /// and a null parse result is dropped without reaching PlatformMgr.
    /// </summary>
    public void NativeCallBack(string param)
    {
        DebugTool.LogError("NativeCallBack: " + param.ToString());
        JSONObject data = JSONObject.Parse(param);
        if (data != null)
        {
            PlatformMgr.GetInstance().DoNativeCallback(data);
        }
    }

    /// <summary>
    /// Forwards the native payment result to the platform registered under that code, cast to its
    /// concrete platform type.
    /// </summary>
    private void PayCompleted(string result)
    {
        DebugTool.Log("[Global.PayCompleted]");
        (PlatformMgr.GetInstance().GetPlatform("2500") as AndriodMyCardPlatform).PayCompleted(result);
    }

    /// <summary>
    /// Forwards a payment cancel in the same way to the same platform object.
    /// </summary>
    private void PayCancel(string result)
    {
        DebugTool.Log("[Global.PayCancel]");
        (PlatformMgr.GetInstance().GetPlatform("2500") as AndriodMyCardPlatform).PayCancel(result);
    }



}
