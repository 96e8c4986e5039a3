/*
 * Runs the main in-game HUD: its buttons, the buff strip, the destination menu and the timed
 * effects, kept in step with the player's location and user data. Awake builds a table from each
 * location to the places reachable from it, subscribes OnSceneChanged to the location-change event
 * and sets the starting button state. Start then applies the double-experience and robot end times
 * and schedules their end handlers with Invoke by method name. On a location change,
 * OnSceneChanged refills the destination slots and runs the Street, Park or Travel handler, and
 * these pass through SetShowInStreet to switch the HUD buttons. The instance is stored in Awake,
 * cleared in OnDestroy and exposed as MainUI.i.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 主界面UI
/// </summary>
public class MainUI : YxBaseUI
{
    #region [...] 属性

    /// <summary>
    /// 用户UI
    /// </summary>
    public UserUI userUI;

    /// <summary>
    /// 宠物UI
    /// </summary>
    public PetsUI petsUI;

    /// <summary>
    /// 能量root
    /// </summary>
    public GameObject m_powerObj;


    /// <summary>
    /// 前往按钮
    /// </summary>
    [SerializeField]
    private UISprite gotoBtn;

    /// <summary>
    /// 任务按钮
    /// </summary>
    [SerializeField]
    private UIButton taskBtn;

    /// <summary>
    /// 新任务标志
    /// </summary>
    [SerializeField]
    private UISprite spriteTaskNotice;

    /// <summary>
    /// 选项按钮
    /// </summary>
    [SerializeField]
    private UIButton gotoButton;

    /// <summary>
    /// 屏蔽背景
    /// </summary>
    [SerializeField]
    private UISprite screenCollider;

    /// <summary>
    /// buff背景
    /// </summary>
    public UISprite buffsBg;

    public GameObject buffNode;

    public GameObject mBtnStar5;
    /// <summary>
    /// 语音按钮
    /// </summary>
    public GameObject mBtnAudio;

    /// <summary>
    /// 婚礼按钮
    /// </summary>
    public GameObject mBtnHunli;

    /// <summary>
    /// 喂养按钮
    /// </summary>
    public GameObject mBtnWeiyang;

    /// <summary>
    /// 守护按钮
    /// </summary>
    public GameObject mBtnShouhu;

    /// <summary>
    /// 双倍经验
    /// </summary>
    public GameObject mBtnDoubleExp;

    /// <summary>
    /// 设置按钮
    /// </summary>
    public GameObject mBtnOption;

    /// <summary>
    /// 活动
    /// </summary>
    public GameObject mBtnActivity;
    /// <summary>
    /// 交易
    /// </summary>
    public GameObject mBtnMarket;

    /// <summary>
    /// 绑定账号
    /// </summary>
    public GameObject mBtnBinAccount;

    /// <summary>
    /// 主界面的容器
    /// </summary>
    public GameObject objMainUI;

    /// <summary>
    /// 宠物界面的容器
    /// </summary>
    public GameObject objPetsUI;

    /// <summary>
    /// 用户界面的容器
    /// </summary>
    public GameObject objUserUI;

    /// <summary>
    /// 左上角区域
    /// </summary>
    public GameObject btnGoOut;
    public GameObject btnTask;

    public GameObject LeftTopAnchor;
    /// <summary>
    /// 右上角区域
    /// </summary>
    public GameObject btnHelp;
    public GameObject btnPackage;
    public GameObject btnOnlinePackage;
    // 在线礼包
    public UISprite spOnlinePackage;
    public UILabel lblOnlinePackageTimeLeft;

    public UIGrid buffGrid;

    /// <summary>
    /// 去向按钮伸缩组
    /// </summary>
    [SerializeField]
    private TweenPosition[] gotoElementsTweenPos;

    /// <summary>
    /// 去向按钮渐变组
    /// </summary>
    [SerializeField]
    private TweenAlpha[] gotoElementsTweenAlpha;

    /// <summary>
    /// 去向元素配置
    /// </summary>
    [SerializeField]
    private GotoElementAttr[] gotoElementsAttrs;

    /// <summary>
    /// 设置按钮伸缩组
    /// </summary>
    [SerializeField]
    private TweenPosition[] optionElementTweenPos;

    /// <summary>
    /// buffs伸缩动画
    /// </summary>
    [SerializeField]
    private TweenPosition buffsTweenPos;

    /// <summary>
    /// 左侧寻宠标志
    /// </summary>
    public UISprite findPetsLeft;

    /// <summary>
    /// 右侧寻宠标志
    /// </summary>
    public UISprite findPetsRight;

    /// <summary>
    /// Location from the previous OnSceneChanged call. It is read before being overwritten, so the
    /// handler can tell whether the player is leaving Street or Travel.
    /// </summary>
    private Location mCurrSpace;

    public GameObject hideWhenMenuOpen;

    public GameObject btnWater;

    public UISprite rightMenuArrow;

    public UISprite feedRobotBg;

    public UISprite guardRobotBg;

    public Vector3 vHunliPos;
    public Vector3 vDoubleExpPos;
    /// <summary>
    /// Last states passed to DoubleExp and Hunli. OnEnable also refreshes isDoubleExp from the
    /// user's end time.
    /// </summary>
    bool isDoubleExp = false;
    bool isHunli = false;
    #endregion

    #region [...] 变量
    /// <summary>
    /// GameObject of the goto sprite. OnSceneChanged reactivates it through MainUI.i when the
    /// player returns from Travel to Street.
    /// </summary>
    public GameObject getOptionBtn { get { return gotoBtn.gameObject; } }

    /// <summary>
    /// 单例
    /// </summary>
    private static MainUI ins;

    /// <summary>
    /// 标记设置按钮处于开启状态
    /// </summary>
    private bool inOptionState = false;

    /// <summary>
    /// buffsBg的宽度
    /// </summary>
    private float buffBgWidth = 320f;

    /// <summary>
    /// 标记该场景的前往地址
    /// </summary>
    private Dictionary<Location, List<GotoElementData>> gotoDestDic = new Dictionary<Location, List<GotoElementData>>();

    /// <summary>
    /// 标记buffs位置是否反向
    /// </summary>
    private bool isReverse = false;

    /// <summary>
    /// 标记是否处于前往状态
    /// </summary>
    private bool isInGotoState = false;

    private int weiyCnt = 0;
    #endregion

    #region Mono function

    public static void OpenUI()
    {
    }

    /// <summary>
    /// 唤醒
    /// </summary>
    private void Awake()
    {
        // Stored first so MainUI.i is already valid for the rest of Awake. OnDestroy clears it
        // again.
        ins = this;
        // The inspector width becomes the full width for both buff icons. Hunli and DoubleExp
        // shrink it by quarters when icons are off.
        buffBgWidth = buffsBg.width;

        // Local positions of the wedding and double-experience buttons, read before anything in
        // this class changes them.
        vHunliPos = mBtnHunli.transform.localPosition;
        vDoubleExpPos = mBtnDoubleExp.transform.localPosition;

        #region [...] 构造各个场景的前往地址
        //大厅
        gotoDestDic[Location.Lobby] = new List<GotoElementData>();
        // Each entry pairs a name string with a target location. List order is slot order, so the
        // first entry fills the first destination slot in SetGotoElementsAttrs.
        gotoDestDic[Location.Lobby].Add(new GotoElementData("gotoYard", Location.Yard));
        gotoDestDic[Location.Lobby].Add(new GotoElementData("gotoStreet", Location.Street));
        gotoDestDic[Location.Lobby].Add(new GotoElementData("upstair", Location.Lobby2));
        //大厅2
        gotoDestDic[Location.Lobby2] = new List<GotoElementData>();
        gotoDestDic[Location.Lobby2].Add(new GotoElementData("downstair", Location.Lobby));
        gotoDestDic[Location.Lobby2].Add(new GotoElementData("gotoStreet", Location.Street));
        gotoDestDic[Location.Lobby2].Add(new GotoElementData("gotoYard", Location.Yard));
        //卧室
        gotoDestDic[Location.BedRoom] = new List<GotoElementData>();
        gotoDestDic[Location.BedRoom].Add(new GotoElementData("upstair", Location.Lobby2));
        gotoDestDic[Location.BedRoom].Add(new GotoElementData("gotoStreet", Location.Street));
        //浴室
        gotoDestDic[Location.BathRoom] = new List<GotoElementData>();
        gotoDestDic[Location.BathRoom].Add(new GotoElementData("gotoYard", Location.Yard));
        gotoDestDic[Location.BathRoom].Add(new GotoElementData("gotoStreet", Location.Street));
        //后花园
        gotoDestDic[Location.Yard] = new List<GotoElementData>();
        gotoDestDic[Location.Yard].Add(new GotoElementData("gotoLobby", Location.Lobby));
        gotoDestDic[Location.Yard].Add(new GotoElementData("gotoStreet", Location.Street));
        //街道
        gotoDestDic[Location.Street] = new List<GotoElementData>();
        gotoDestDic[Location.Street].Add(new GotoElementData("gotoLobby", Location.Lobby));
        gotoDestDic[Location.Street].Add(new GotoElementData("gotoPark", Location.Park));
        //公园
        gotoDestDic[Location.Park] = new List<GotoElementData>();
        gotoDestDic[Location.Park].Add(new GotoElementData("gotoStreet", Location.Street));
        //旅游
        gotoDestDic[Location.Travel] = new List<GotoElementData>();
        // Locations with no entry here, such as Beauty and CharmShowTime, have no destination
        // list, and OnSceneChanged skips them through ContainsKey.
        gotoDestDic[Location.Travel].Add(new GotoElementData("gotoStreet", Location.Street));
        #endregion

        // Paired with the removal in OnDestroy. The event is static, so without that removal it
        // would keep calling this handler after the HUD is destroyed.
        GlobalParameters.ChangeLocationEvent += OnSceneChanged;

        // When House.i is null the Lobby layout is used. Otherwise the current location is looked
        // up with the indexer, which throws KeyNotFoundException unless the location is one of the
        // keys added above.
        if (null != House.i)
        {
            SetGotoElementsAttrs(gotoDestDic[GlobalParameters.CurLocation]);
            SetGoToSprite(GlobalParameters.CurLocation);
        }
        else
        {
            SetGotoElementsAttrs(gotoDestDic[Location.Lobby]);
            SetGoToSprite(Location.Lobby);
        }


        // SetGotoElementsAttrs has just activated the filled slots. Hiding every slot again leaves
        // the destination menu closed until OnClickGoTo opens it.
        for (int i = 0; i < gotoElementsAttrs.Length; i++)
        {
            GotoElementAttr attr = gotoElementsAttrs[i];
            attr.gameObject.SetActive(false);
        }

        GameTool.SetActive(petsUI.gameObject, false);

        // The bind-account button shows only while bIsHaveBind is false.
        GameTool.SetActive(mBtnBinAccount, (LoadMgr.i.bIsHaveBind == false));

        GameTool.SetActive(btnWater, false);
        // The Star5 button needs three things: the feature flag, at least 3 consecutive login
        // days, and the user not yet flagged. For example, 2 login days keeps it hidden.
        // SetShowInStreet uses the same expression.
        bool bStar5 = (BaseData.isStar5 == true && UserMgr.i.continueLoginDays >= 3 && UserMgr.i.MyUserData.isStar5 == false);
        GameTool.SetActive(mBtnStar5, bStar5);


        if (BaseData.isActTime)
        {
            mBtnActivity.SetActive(true);
        }
        else
        {
            mBtnActivity.SetActive(false);
        }

        // Visibility depends only on the platform code; see showMarket.
        mBtnMarket.SetActive(showMarket);
        mBtnAudio.SetActive(true);
        btnPackage.SetActive(false);
        // Starts hidden. EnterGame later sets it from the user's isActOnlinePackage flag.
        GameTool.SetActive(false, btnOnlinePackage);
    }

    public void OnClickStar5()
    {
        // Confirm dialog with OK and Cancel callbacks. The Cancel callback is empty.
        TipMgr.i.Confirm(
                LocalLang.HINT,
                LocalLang.STAR_5,
                LocalLang.OKBTN, OnClickStar5OK,
                null, LocalLang.CANCEL, OnClickStar5Cancel, null, TipLevel.TIP);
    }

    private void OnClickStar5OK(object param)
    {
        // The store URL is chosen by whether the platform is iPhone.
        if (YxPlat.IsIPhone == true)
        {
            Application.OpenURL(GameBridge.yxClient.yxCfgData.marketURLIPhone);
        }
        else
        {
            Application.OpenURL(GameBridge.yxClient.yxCfgData.marketURL);
        }

        // After opening the page, the request is sent and the button is hidden.
        UserDto dto = GameTool.GetDto<UserDto>();
        GameBridge.logicMgr.GetLogic<UserLogic>().SendStar5(dto);
        GameTool.SetActive(false, mBtnStar5);
        // Setting the local flag keeps the button hidden later, because Awake and SetShowInStreet
        // both require isStar5 to be false to show it.
        UserMgr.i.MyUserData.isStar5 = true;
    }

    private void OnClickStar5Cancel(object param)
    {
    }

    private void SetGoToSprite(Location loc)
    {
        // Maps a location to the goto button sprite. Lobby, Lobby2, Travel, Beauty and
        // CharmShowTime share one sprite. Any location not listed leaves the current sprite
        // unchanged.
        switch (loc)
        {
            case Location.Lobby:
            case Location.Lobby2:
            case Location.Travel:
                SetGotiSprite("gotoLobby");
                break;
            case Location.Beauty:
                SetGotiSprite("gotoLobby");
                break;
            case Location.Yard:
                SetGotiSprite("gotoYard");
                break;
            case Location.Street:
                SetGotiSprite("gotoStreet");
                break;
            case Location.Park:
                SetGotiSprite("gotoPark");
                break;
            case Location.CharmShowTime:
                SetGotiSprite("gotoLobby");
                break;
        }
    }

    private void SetGotiSprite(string strSprite)
    {
        // The same name goes into the sprite and into all four UIButton state sprites, so
        // hovering, pressing or disabling the button never switches it to another image.
        gotoBtn.spriteName = strSprite;

        gotoButton.normalSprite = strSprite;
        gotoButton.hoverSprite = strSprite;
        gotoButton.pressedSprite = strSprite;
        gotoButton.disabledSprite = strSprite;
    }

    /// <summary>
    /// 开始
    /// </summary>
    private void Start()
    {
        // For each timed effect still running at server time, the effect is turned on and its end
        // handler is scheduled after the remaining seconds. For example, an end time 90 s after
        // nowServerDateTime gives Invoke("DoubleExpEnd", 90). The strings must match the method
        // names, or the call silently never happens.
        if (UserMgr.i.MyUserData.doubleExpEndTime > BaseData.nowServerDateTime)
        {
            DoubleExp(true);
            System.TimeSpan ts = UserMgr.i.MyUserData.doubleExpEndTime.Subtract(BaseData.nowServerDateTime);
            Invoke("DoubleExpEnd", (float)ts.TotalSeconds);
        }
        else
        {
            DoubleExp(false);
        }
        if (UserMgr.i.MyUserData.careRobotEndTime > BaseData.nowServerDateTime)
        {
            CareRobot(true);
            System.TimeSpan ts = UserMgr.i.MyUserData.careRobotEndTime.Subtract(BaseData.nowServerDateTime);
            Invoke("CareRobotEnd", (float)ts.TotalSeconds);
        }
        else
        {
            CareRobot(false);
        }
        // Same pattern for the guard robot, with the remaining time computed inline.
        if (UserMgr.i.MyUserData.guardRobotEndTime > BaseData.nowServerDateTime)
        {
            GuardRobot(true);
            Invoke("GuardRobotEnd", (float)UserMgr.i.MyUserData.guardRobotEndTime.Subtract(BaseData.nowServerDateTime).TotalSeconds);
        }
        else
        {
            GuardRobot(false);
        }

        // Hunli runs after DoubleExp, so the buff background width is recomputed with the
        // double-experience icon's final state. Each method sizes the background from the other
        // icon's activeSelf.
        Hunli(false);
        //主界面任务提示
        SetTaskNotice(TaskMgr.i.IsHaveNewTask == true);
    }

    /// <summary>
    /// 释放
    /// </summary>
    private void OnDestroy()
    {
        // With the handler removed and the instance cleared, MainUI.i returns null once this HUD
        // is gone.
        GlobalParameters.ChangeLocationEvent -= OnSceneChanged;
        ins = null;
    }

    /// <summary>
    /// Re-applies the robot timers after they change. CancelInvoke drops any pending end call
    /// first, so an earlier, shorter schedule cannot switch a renewed robot off or fire twice.
    /// </summary>
    public void FreshRobotUI()
    {
        if (UserMgr.i.MyUserData.careRobotEndTime > BaseData.nowServerDateTime)
        {
            CareRobot(true);
            System.TimeSpan ts = UserMgr.i.MyUserData.careRobotEndTime.Subtract(BaseData.nowServerDateTime);
            CancelInvoke("CareRobotEnd");
            Invoke("CareRobotEnd", (float)ts.TotalSeconds);
        }
        else
        {
            CareRobot(false);
        }
        if (UserMgr.i.MyUserData.guardRobotEndTime > BaseData.nowServerDateTime)
        {
            GuardRobot(true);
            CancelInvoke("GuardRobotEnd");
            Invoke("GuardRobotEnd", (float)UserMgr.i.MyUserData.guardRobotEndTime.Subtract(BaseData.nowServerDateTime).TotalSeconds);
        }
        else
        {
            GuardRobot(false);
        }
    }

    /// <summary>
    /// The ends of the buff and the robots, on the frame loop (Invoke) when their end times come.
    /// </summary>
    private void DoubleExpEnd()
    {
        DoubleExp(false);
    }

    private void CareRobotEnd()
    {
        CareRobot(false);
    }

    private void GuardRobotEnd()
    {
        GuardRobot(false);
    }

    private void OnEnable()
    {
        // When user data exists, isDoubleExp is refreshed against server time; otherwise the
        // stored value is reused. Both the button and its parent follow this value.
        if (UserMgr.i.MyUserData != null)
        {
            isDoubleExp = UserMgr.i.MyUserData.doubleExpEndTime > BaseData.nowServerDateTime;
        }
        mBtnDoubleExp.gameObject.SetActive(isDoubleExp);
        mBtnDoubleExp.gameObject.transform.parent.gameObject.SetActive(isDoubleExp);
    }

    public void OnMenuUI(bool isClose)
    {
        // hideWhenMenuOpen is active when isClose is true and hidden while the menu is open.
        GameTool.SetActive(hideWhenMenuOpen, isClose);
    }
    #endregion

    #region 响应UI事件区域

    /// <summary>
    /// 切换场景
    /// </summary>
    /// <param name="space">场景枚举</param>
    private void OnSceneChanged(Location space)
    {
        // The find-pet arrows and the pets panel are hidden on every change, including locations
        // that have no destination list.
        SetLeftFindPetsSprite(false);
        SetRightFindPetsSprite(false);
        GameTool.SetActive(petsUI.gameObject, false);
        DebugTool.LogError("--------------------------MainUI OnSceneChanged " + space.ToString());
        // Locations without an entry stop here, so mCurrSpace is not updated for them.
        if (gotoDestDic.ContainsKey(space))
        {
            DebugTool.LogError("--------------------------MainUI OnSceneChanged " + space);
            SetGotoElementsAttrs(gotoDestDic[space]);
            GotoBtnReset();
            SetGoToSprite(space);
            // Street, Park and Travel each apply their own layout. Any other listed location
            // restores the normal layout only when leaving Street or Travel. mCurrSpace still
            // holds the previous location at this point.
            if (space == Location.Street)
            {
                EnterStreet();
                // Travel to Street: after EnterStreet, the goto button comes back and the travel
                // notice, main and background UIs are closed.
                if (mCurrSpace == Location.Travel)
                {
                    if (null != i)
                    {
                        i.getOptionBtn.gameObject.SetActive(true);
                    }
                    if (null != TravelNoticeUI.i)
                    {
                        UIParent.RemoveUI<TravelNoticeUI>();
                    }
                    TravelMainUI.CloseUI();
                    TravelBlackBackgroundUI.CloseUI();
                }
            }
            else if (space == Location.Park)
            {
                OnEnterPark();
            }
            else if (space == Location.Travel)
            {

                OnEnterTravel();
            }
            else if (mCurrSpace == Location.Street || mCurrSpace == Location.Travel)
            {
                ExitStreet();
            }

            // Updated last, so the next change compares against this location.
            mCurrSpace = space;
        }
    }

    public void Hunli(bool on)
    {
        // Shows or hides the wedding icon and sizes the buff background by how many of the two
        // buff icons are active. With buffBgWidth 320: both on gives 335, one on gives 320*3/4+15
        // = 255, none gives 320*2/4+15 = 175. The cast applies before the multiply, so the math is
        // integer and truncates (321*3/4 = 240).
        isHunli = on;
        mBtnHunli.transform.parent.gameObject.SetActive(on);
        mBtnHunli.transform.gameObject.SetActive(on);

        if (on == true && mBtnDoubleExp.activeSelf == true)
        {
            buffsBg.width = (int)buffBgWidth + 15;
        }
        else if ((on == false && mBtnDoubleExp.activeSelf == true) ||
            (on == true && mBtnDoubleExp.activeSelf == false))
        {
            buffsBg.width = (int)buffBgWidth * 3 / 4 + 15;
        }
        else
        {
            buffsBg.width = (int)buffBgWidth * 2 / 4 + 15;
        }
        // Sets the slide tween's target x to width minus 35 (335 gives 300), so the collapse
        // distance follows the new width. The arrow then goes to the negated right edge less 13;
        // with buffsBg at local x 0 and width 255 it sits at x -242.
        buffsTweenPos.to.Set(buffsBg.width - 35, buffsTweenPos.to.y, buffsTweenPos.to.z);
        rightMenuArrow.transform.localPosition = new Vector3(-(buffsBg.transform.localPosition.x + buffsBg.width - 13), rightMenuArrow.transform.localPosition.y, 0);

        buffGrid.Reposition();
    }
    public void DoubleExp(bool on)
    {
        // Mirror of Hunli with the two icons' roles swapped. Both must stay consistent, since each
        // reads the other's activeSelf to choose the width.
        isDoubleExp = on;
        mBtnDoubleExp.transform.parent.gameObject.SetActive(on);
        mBtnDoubleExp.transform.gameObject.SetActive(on);

        if (on == true && mBtnHunli.activeSelf == true)
        {
            buffsBg.width = (int)buffBgWidth + 15;
        }
        else if ((on == false && mBtnHunli.activeSelf == true) ||
            (on == true && mBtnHunli.activeSelf == false))
        {
            buffsBg.width = (int)buffBgWidth * 3 / 4 + 15;
        }
        else
        {
            buffsBg.width = (int)buffBgWidth * 2 / 4 + 15;
        }
        buffsTweenPos.to.Set(buffsBg.width - 35, buffsTweenPos.to.y, buffsTweenPos.to.z);
        rightMenuArrow.transform.localPosition = new Vector3(-(buffsBg.transform.localPosition.x + buffsBg.width - 13), rightMenuArrow.transform.localPosition.y, 0);

        buffGrid.Reposition();
    }

    public void CareRobot(bool on)
    {
        // The button is made active either way. On and off only swap its four state sprites and
        // the background sprite between two fixed sets.
        mBtnWeiyang.SetActive(true);
        if (on)
        {
            UIButton robot = mBtnWeiyang.GetComponent<UIButton>();
            robot.normalSprite = "31";
            robot.disabledSprite = "31";
            robot.hoverSprite = "31";
            robot.pressedSprite = "31";

            feedRobotBg.spriteName = "feedRobotBg";
        }
        else
        {
            UIButton robot = mBtnWeiyang.GetComponent<UIButton>();
            robot.normalSprite = "31_1";
            robot.disabledSprite = "31_1";
            robot.hoverSprite = "31_1";
            robot.pressedSprite = "31_1";

            feedRobotBg.spriteName = "rightIconBg";
        }
    }

    public void GuardRobot(bool on)
    {
        // Same scheme as CareRobot, for the guard robot button and its background.
        mBtnShouhu.SetActive(true);
        if (on)
        {
            UIButton robot = mBtnShouhu.GetComponent<UIButton>();
            robot.normalSprite = "30";
            robot.disabledSprite = "30";
            robot.hoverSprite = "30";
            robot.pressedSprite = "30";

            guardRobotBg.spriteName = "guardRobotBg";
        }
        else
        {
            UIButton robot = mBtnShouhu.GetComponent<UIButton>();
            robot.normalSprite = "30_1";
            robot.disabledSprite = "30_1";
            robot.hoverSprite = "30_1";
            robot.pressedSprite = "30_1";

            guardRobotBg.spriteName = "rightIconBg";
        }
    }

    #endregion

    #region 响应点击区域

    /// <summary>
    /// Returns the instance stored in Awake. It is null before Awake and after OnDestroy, so
    /// callers check it, as OnSceneChanged does.
    /// </summary>
    public static MainUI i { get { return ins; } }

    /// <summary>
    /// 设置区域的排布信息
    /// </summary>
    /// <param name="datas">信息体数组</param>
    public void SetGotoElementsAttrs(List<GotoElementData> datas)
    {
        // With no slots assigned in the inspector there is nothing to fill. Otherwise slot x
        // receives datas[x], and slots past datas.Count are hidden and cleared with null. For
        // example, Park's one-entry list with three slots fills slot 0 and clears slots 1 and 2.
        // datas must not be null.
        if (gotoElementsAttrs == null || gotoElementsAttrs.Length == 0) return;
        for (int x = 0; x < gotoElementsAttrs.Length; x++)
        {
            gotoElementsAttrs[x].gameObject.SetActive(true);
            if (x >= datas.Count)
            {
                gotoElementsAttrs[x].gameObject.SetActive(false);
                gotoElementsAttrs[x].SetData(null);
                continue;
            }
            gotoElementsAttrs[x].SetData(datas[x]);
        }
    }

    /// <summary>
    /// 点击选项按钮时
    /// </summary>
    private void OnClickOption()
    {
        DebugTool.Log("点击设置按钮");

        // Opening hides the goto and task buttons and slides the option elements in; closing plays
        // the same tweens backwards.
        inOptionState = !inOptionState;
        if (inOptionState)
        {
            gotoBtn.gameObject.SetActive(false);
            taskBtn.gameObject.SetActive(false);
            for (int i = 0; i < optionElementTweenPos.Length; i++)
            {
                TweenPosition item = optionElementTweenPos[i];
                item.gameObject.SetActive(true);
                item.PlayForward();
            }
            AudioFactory.i.PlaySound("Audio/Sound/open_bag", false);
        }
        else
        {
            for (int i = 0; i < optionElementTweenPos.Length; i++)
            {
                TweenPosition item = optionElementTweenPos[i];
                item.PlayReverse();
            }
            AudioFactory.i.PlaySound("Audio/Sound/close_bag", false);
        }
        // After 0.2 s, OnOptionTweenFinish deactivates the option elements only if the panel is
        // still closed, so reopening within that time is not undone.
        Invoke("OnOptionTweenFinish", 0.2f);
    }

    /// <summary>
    /// 当设置按钮动画结束时
    /// </summary>
    private void OnOptionTweenFinish()
    {
        if (!inOptionState)
        {
            gotoBtn.gameObject.SetActive(true);
            taskBtn.gameObject.SetActive(true);
            for (int i = 0; i < optionElementTweenPos.Length; i++)
            {
                TweenPosition item = optionElementTweenPos[i];
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 当点击buff背景时
    /// </summary>
    private void OnClickBuffBg()
    {
        // Toggles the buff strip between its two tween ends. The tween target is kept in step with
        // the width by Hunli and DoubleExp.
        isReverse = !isReverse;
        if (isReverse)
        {
            buffsTweenPos.PlayForward();
        }
        else
        {
            buffsTweenPos.PlayReverse();
        }
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击任务按钮时
    /// </summary>
    private void OnClickTask()
    {
        DebugTool.Log("点击任务按钮");
        // Opens the task window only when none is open. It then drops the notice sprite name if it
        // is still set, but leaves the notice object active.
        TaskUI ui = UIParent.GetUI<TaskUI>();
        if (null == ui)
        {
            TaskUI.OpenUI();
        }
        //任务图标改为无感叹号
        if ("renwushu_01" == spriteTaskNotice.spriteName)
        {
            spriteTaskNotice.spriteName = "renwushu";
            taskBtn.normalSprite = "renwushu";
        }

        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 打开帮助
    /// </summary>
    private void OnClickHelp()
    {
        // OK runs ClickHelpOK, which opens the FAQ URL; no cancel action is given.
        TipMgr.i.ConfirmWithCancel(LocalLang.OPEN_HELP, ClickHelpOK, null,
                              null, null);

    }
    private void OnClickPackage()
    {
        GiftPackageUI.OpenUI();
    }
    /// <summary>
    /// 打开帮助
    /// </summary>
    private void ClickHelpOK(object param)
    {
        Application.OpenURL(YxCfgMgr.i.yxCfgData.faqURL);
    }

    /// <summary>
    /// 当点击成就按钮时
    /// </summary>
    private void OnClickAchievement()
    {
        AchievementUI.OpenUI(false);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击设置按钮时
    /// </summary>
    public void OnClickSetting()
    {
        SettingUI.OpenUI();
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击会员按钮时
    /// </summary>
    public void OnClickVip()
    {
        VipUI.OpenUI(E_VIP_TYPE.E_SUPER_VIP);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击仓库按钮时
    /// </summary>
    private void OnClickStorage()
    {
        StorageUI.OpenUI(false);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击领养按钮时
    /// </summary>
    private void OnClickAdoptPet()
    {
        AdoptUI.OpenUI(false);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 设置任务有无新任务提醒
    /// </summary>
    /// <param name="isVisible"></param>
    public void SetTaskNotice(bool isVisible)
    {
        // Switches both the notice sprite and the task button's normal sprite between the two
        // names. OnClickTask later resets them to the plain name.
        spriteTaskNotice.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            spriteTaskNotice.spriteName = "renwushu_01";
            taskBtn.normalSprite = "renwushu_01";
        }
        else
        {
            spriteTaskNotice.spriteName = "renwushu";
            taskBtn.normalSprite = "renwushu";
        }
    }

    /// <summary>
    /// 点击去向按钮
    /// </summary>
    public void OnClickGoTo()
    {

        // Opening reactivates only slots whose IsNoneAttr is false, so slots cleared by
        // SetGotoElementsAttrs stay hidden, then plays the slide and fade forward. Closing goes
        // through GotoBtnReset.
        isInGotoState = !isInGotoState;

        if (isInGotoState)
        {
            for (int i = 0; i < gotoElementsAttrs.Length; i++)
            {
                GotoElementAttr attr = gotoElementsAttrs[i];
                if (!attr.IsNoneAttr)
                {
                    attr.gameObject.SetActive(true);
                }
            }

            DebugTool.Log("点击去向按钮");
            for (int i = 0; i < gotoElementsTweenPos.Length; i++)
            {
                TweenPosition item = gotoElementsTweenPos[i];
                item.PlayForward();
            }
            for (int i = 0; i < gotoElementsTweenAlpha.Length; i++)
            {
                TweenAlpha item = gotoElementsTweenAlpha[i];
                item.PlayForward();
            }
        }
        else
        {
            GotoBtnReset();
        }

        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 重置去向按钮
    /// </summary>
    public void GotoBtnReset()
    {
        // Forces the closed state whatever it was, so OnSceneChanged can collapse the menu on
        // every location change.
        isInGotoState = false;

        DebugTool.Log("重置去向按钮");
        for (int i = 0; i < gotoElementsTweenPos.Length; i++)
        {
            TweenPosition item = gotoElementsTweenPos[i];
            item.PlayReverse();
        }
        for (int i = 0; i < gotoElementsTweenAlpha.Length; i++)
        {
            TweenAlpha item = gotoElementsTweenAlpha[i];
            item.PlayReverse();
        }
        Invoke("OnResetComplish", 0.2f);
    }

    /// <summary>
    /// 点击去向重置按钮完成以后
    /// </summary>
    private void OnResetComplish()
    {
    }

    /// <summary>
    /// 当点击双倍经验按钮时
    /// </summary>
    private void OnClickDoubleExp()
    {
        DebugTool.Log("点击双倍经验");

        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击婚礼按钮时
    /// </summary>
    private void OnClickHunLi()
    {
        DebugTool.Log("点击婚礼");
    }

    /// <summary>
    /// 机器人
    /// </summary>
    private void OnClickShouHuJiQiRen()
    {
        DebugTool.Log("点击守护机器人");

        // Each robot button opens RobotUI with its own key string.
        RobotUI.OpenUI("defend_robot");
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 喂养机器人
    /// </summary>
    private void OnClickWeiYangJiQiRen()
    {
        DebugTool.Log("点击喂养机器人");

        RobotUI.OpenUI("feed_robot");
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击商城按钮时
    /// </summary>
    private void OnClickShop()
    {
        DebugTool.Log("点击商城");
        UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 当点击语音按钮时
    /// </summary>
    public void OnClickAudio()
    {
        DebugTool.Log("点击语音");
        DebugTool.Log("OpenListen");
        Global.i.CallFlyOpen(null);
    }

    /// <summary>
    /// 当点击帐号按钮时
    /// </summary>
    public void OnClickBind()
    {
        BindAccountUI.OpenUI();
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);

    }

    public void OnClickActivity()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        SummerActivityUI.OpenUI();
    }

    public void OnClickMarket()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        TradeUI.OpenUI();
    }

    private void OpenPractice(object param)
    {
        // Ignores null and anything that is not PetData. Opens PracticeUI when no instance exists,
        // then checks the instance again, so OpenSelectUI is called only when one is present.
        if (param == null)
        {
            return;
        }
        if (param is PetData)
        {
            if (PracticeUI.i == null)
            {
                PracticeUI.OpenUI();
            }
            if (PracticeUI.i != null)
            {
                PracticeUI.i.OpenSelectUI(param as PetData);
            }
        }
    }

    public void OnReleaseSoundOpen()
    {
        if (SoundSpeakUI.i != null)
        {
            SoundSpeakUI.i.OnClose();
        }
        YxPlat.CallNativeJSON("closeSpeeck", null);
        // RecoverMusic runs as a coroutine on this component, so Unity stops it if this HUD's
        // GameObject is deactivated or destroyed.
        StartCoroutine(Global.i.RecoverMusic());
    }

    #endregion

    #region 场景切换回调函数

    public void EnterStreet()
    {
        // Street uses the reduced layout. ExitStreet and OnExitPark restore the normal one.
        SetShowInStreet(false);
    }

    public void ExitStreet()
    {
        SetShowInStreet(true);
    }

    public void OnEnterPark()
    {
        // The street layout is applied first, then overridden. SetShowInStreet(false) has just
        // turned off the water and bind buttons, so these lines must follow it to show water and
        // to restore bind for unbound accounts.
        SetShowInStreet(false);
        mBtnAudio.SetActive(false);
        mBtnBinAccount.SetActive(LoadMgr.i.bIsHaveBind == false);
        mBtnActivity.SetActive(false);
        btnWater.SetActive(true);
        GameTool.SetActive(mBtnStar5, false);
    }
    public void OnEnterTravel()
    {
        SetShowInStreet(false);
        mBtnAudio.SetActive(false);
        mBtnBinAccount.SetActive(false);
        mBtnActivity.SetActive(false);
        btnWater.SetActive(false);
        // btnTask is hidden separately here; SetShowInStreet only activates taskBtn.
        btnTask.SetActive(false);
        GameTool.SetActive(mBtnStar5, false);
    }

    public void OnExitPark()
    {
        SetShowInStreet(true);
    }

    public void OnExitTravel()
    {

    }

    bool showMarket
    {
        get
        {
            bool show = false;
            // True only for the twelve platform codes listed; any other value of YxPlat.GetPlat()
            // gives false.
            switch (YxPlat.GetPlat())
            {
                case "202":
                case "203":
                case "204":
                case "205":

                case "502":
                case "503":
                case "504":
                case "505":

                case "602":
                case "603":
                case "604":
                case "605":
                    show = true;
                    break;
            }
            return show;
        }
    }

    private void SetShowInStreet(bool bShow)
    {
        // The task button is activated in both layouts. bShow false gives the reduced layout used
        // by Street, Park and Travel; true gives the normal one.
        taskBtn.gameObject.SetActive(true);

        mBtnAudio.SetActive(bShow);
        // The buff icons come back only for the buffs that are on.
        mBtnHunli.SetActive(bShow && isHunli);
        mBtnWeiyang.SetActive(bShow);
        mBtnShouhu.SetActive(bShow);
        mBtnDoubleExp.SetActive(bShow && isDoubleExp);
        mBtnOption.SetActive(bShow);
        buffNode.SetActive(bShow);
        mBtnMarket.SetActive(bShow && showMarket);

        // The activity button follows bShow only during activity time; otherwise it stays hidden
        // in both layouts.
        if (BaseData.isActTime)
        {
            mBtnActivity.SetActive(bShow);
        }
        else
        {
            mBtnActivity.SetActive(false);
        }

        // An open MenuUI is closed when switching to the reduced layout.
        if (!bShow && UIParent.GetUI<MenuUI>() != null)
        {
            UIParent.GetUI<MenuUI>().MenuClose();
        }

        if (bShow == true)
        {
            GameTool.SetActive(mBtnBinAccount, (LoadMgr.i.bIsHaveBind == false));
        }
        else
        {
            mBtnBinAccount.SetActive(false);
        }
        // The water button is always turned off here; OnEnterPark turns it on afterwards.
        btnWater.SetActive(false);
        btnHelp.SetActive(bShow);
        // The gift package button needs both bShow and the user's showGiftPackage flag.
        btnPackage.SetActive(bShow && UserMgr.i.MyUserData.showGiftPackage);
        // The Star5 button ignores bShow and uses the same condition as Awake.
        bool bStar5 = (BaseData.isStar5 == true && UserMgr.i.continueLoginDays >= 3 && UserMgr.i.MyUserData.isStar5 == false);
        GameTool.SetActive(mBtnStar5, bStar5);
    }

    /// <summary>
    /// 进入游戏时刷新礼包按钮
    /// </summary>
    public void EnterGame()
    {
        // Sets the gift package and online package buttons from user data when entering the game.
        btnPackage.SetActive(UserMgr.i.MyUserData.showGiftPackage);
        GameTool.SetActive(UserMgr.i.MyUserData.isActOnlinePackage, btnOnlinePackage);
    }

    /// <summary>
    /// 隐藏绑定按钮
    /// </summary>
    public void HideBindBtn()
    {
        GameTool.SetActive(mBtnBinAccount, false);
    }

    public void JustShowUserUI()
    {
        // Keeps the user container active and hides the main container. RevealMainUI activates
        // both.
        if (userUI != null)
        {
            objUserUI.SetActive(true);
        }
        if (objMainUI != null)
        {
            objMainUI.SetActive(false);
        }
    }

    public void RevealMainUI()
    {
        if (userUI != null)
        {
            objUserUI.SetActive(true);
        }
        if (objMainUI != null)
        {
            objMainUI.SetActive(true);
        }
    }
    #endregion


    #region [...] 有序召唤

    public void SetLeftFindPetsSprite(bool bActive)
    {
        // Does nothing when the sprite is unassigned or already in the requested state, so
        // repeated calls are cheap. The right-side setter works the same way.
        if (null == findPetsLeft)
        {
            return;
        }
        if (findPetsLeft.gameObject.activeSelf == bActive)
        {
            return;
        }
        findPetsLeft.gameObject.SetActive(bActive);
    }

    public void SetRightFindPetsSprite(bool bActive)
    {
        if (null == findPetsRight)
        {
            return;
        }
        if (findPetsRight.gameObject.activeSelf == bActive)
        {
            return;
        }
        findPetsRight.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// 点击Left寻宠按钮的响应函数
    /// </summary>
    public void OnClickLeftFindPetsBtn()
    {
        if (null == PetAICtrl.i.CurrPetAI)
        {
            return;  // Error: Not find pet
        }
        // Once a current pet exists, both arrows are hidden and the house camera moves to the
        // pet's x position. The right-side button does exactly the same.
        findPetsRight.gameObject.SetActive(false);
        findPetsLeft.gameObject.SetActive(false);
        House.i.ActCamera.GetComponent<HouseCamera>().MoveX2(PetAICtrl.i.CurrPetAI.transform.position.x);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    /// <summary>
    /// 点击Right寻宠按钮的响应函数
    /// </summary>
    public void OnClickRightFindPetsBtn()
    {
        if (null == PetAICtrl.i.CurrPetAI)
        {
            return;  // Error: Not find pet
        }
        findPetsRight.gameObject.SetActive(false);
        findPetsLeft.gameObject.SetActive(false);
        House.i.ActCamera.GetComponent<HouseCamera>().MoveX2(PetAICtrl.i.CurrPetAI.transform.position.x);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    #endregion [...] 有序召唤

    #region [...] 洗沐盆

    public void OnClickWater()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        // Outside the park (Park.ins null) the button hides itself. Otherwise interaction prop 3
        // is looked up and a confirmation showing its cost is displayed.
        if (null == Park.ins)
        {
            btnWater.SetActive(false);
            return;
        }
        ParkInterProp ip = ParkMgr.i.GetParkInterProp(3);
        if (ip == null)
        {
            return;
        }
        TipMgr.i.ConfirmWithNoTitle(string.Format(LocalLang.WASH_BOME_STATE_HINT, ip.cost), CallBackToWash);
    }

    private void CallBackToWash(object param)
    {
        // userId and tUserId are both the player's own id, with item 3.
        ParkDto dto = new ParkDto();
        dto.userId = UserMgr.i.MyUserId;
        dto.tUserId = UserMgr.i.MyUserId;
        dto.itemId = 3;
        // The prop is fetched again for its cost. The request is sent only when DecreaseUserMoney
        // returns true.
        ParkInterProp ip = ParkMgr.i.GetParkInterProp(3);
        if (ip == null)
        {
            return;
        }
        if (ParkInterUI.DecreaseUserMoney(ip))
        {
            GameBridge.logicMgr.GetLogic<ParkLogic>().UseInterItem(dto);
        }
    }

    #endregion [...] 洗沐盆

    public void FreshOnlinePackageText(string txt)
    {
        // Shows the countdown text supplied by the caller.
        lblOnlinePackageTimeLeft.text = txt;
    }

    public void SetOnlinePackageON()
    {
        // Sprite name set when the package is ready; claiming switches it back to "time01".
        spOnlinePackage.spriteName = "time02";
    }

    public void OnClickOnLinePackageBtn()
    {
        // Nothing happens while the countdown is above zero. A claim advances the package id,
        // refreshes the button from isActOnlinePackage, and restarts the countdown from
        // NEED_TIME_ARR at the new id (id 0 becomes 1 and reads NEED_TIME_ARR[1]). The new id must
        // therefore be inside that array.
        if (UserMgr.i.MyUserData.onlineLeftSenconds > 0)
        {
            return;
        }
        UserMgr.i.MyUserData.onlinePackageId++;
        GameTool.SetActive(UserMgr.i.MyUserData.isActOnlinePackage, btnOnlinePackage);
        UserMgr.i.MyUserData.onlineLeftSenconds = UserData.NEED_TIME_ARR[UserMgr.i.MyUserData.onlinePackageId];
        spOnlinePackage.spriteName = "time01";
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.uiCallback = OnlinePackageCallback;
        // The reply is handled by OnlinePackageCallback.
        this.GetLogic<UserLogic>().SendOnlinePackage(dto);
    }

    private void OnlinePackageCallback(BaseDto dto)
    {
        // Each currency amount above zero gets its own alert; zero amounts are silent.
        Hashtable moneyData = dto.GetRecd<Hashtable>("money_data");
        if (moneyData != null)
        {
            int gmNum = moneyData.GetVal<int>("add_game_money");
            int bindNum = moneyData.GetVal<int>("add_bind_money");
            if (gmNum > 0)
            {
                TipMgr.i.Alert(string.Format(LocalLang.GET_SOME_ITEM, gmNum, LocalLang.GOLD));
            }
            if (bindNum > 0)
            {
                TipMgr.i.Alert(string.Format(LocalLang.GET_SOME_ITEM, bindNum, LocalLang.BIND_BONE));
            }
        }
        Hashtable bagData = dto.GetRecd<Hashtable>("bag_data");
        if (bagData != null)
        {
            // Bag entries whose item id is unknown to ItemMgr are skipped. Each known entry is
            // added to the bag and announced with a count of 1.
            foreach (Hashtable hs in bagData.Values)
            {
                string itemId = hs.GetVal<string>("item_id");
                if (!ItemMgr.i.HasItem(itemId))
                {
                    continue;
                }
                BagMgr.i.AddItem(hs);  // 传入的数据类型
                string itemName = ItemMgr.i.GetStdItem(itemId).name;
                TipMgr.i.Alert(string.Format(LocalLang.GET_SOME_ITEM, 1, itemName));
            }
        }
    }
}
