/*
 * Runs the summer activity window as a single-instance YxBaseUI with five tabs, each of which
 * fills one page from CommonActivityMgr data. OpenUI refuses to open before the activity start
 * date. Awake records the instance and the ActivityLogic, and Start localizes the window, names
 * the tabs and opens the first tab. A tab click closes the previous tab, opens the new one and
 * builds its page; the first page sends the activity-list request, whose reply through the static
 * SummerActivityUICallBack rebuilds whichever page is current. Each list builder sets every
 * entry's btnState from the claimed-award ids and the player's totals before handing the list to a
 * wrap content.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;
using System;


public class SummerActivityUI : YxBaseUI
{
    /// <summary>
    /// None comes first, so an unset field of this type reads as None. In
    /// CommonActivityVipItem.SetReceiveBtnState that value hits the default branch and changes
    /// nothing.
    /// </summary>
    public  enum ReceiveBtnState
    {
        //当没有底部领取按钮的时候，设为这个状态
        None,//默认显示领取按钮
        //可以领取
        CanReceive,//可领取
        //已经领取
        HasReceived,//已领取
        //不可领取
        CannotReceive,//不可领取
    }

    /// <summary>
    /// Set in Awake. The static callback checks it for null before refreshing a page.
    /// </summary>
    static SummerActivityUI _i;
    public static SummerActivityUI i { get { return _i; } }
    /// <summary>
    /// 标题，活动类型切换的tab
    /// </summary>
    public CommonActivityUITab[] tabArray;
    /// <summary>
    /// 统管数据Logic
    /// </summary>
    private ActivityLogic logic;
    /// <summary>
    /// 当前所在的tab
    /// </summary>
    private CommonActivityUITab currentTab;

    /// <summary>
    /// 活动名称
    /// </summary>
    public UILabel topic;   
    #region Tabs
    /// <summary>
    /// 当前页面的序号, 0为主界面，其他按左面顺序
    /// </summary>
    private int currentPageIdx = 0;
    #endregion

    #region PageFirst
    public UILabel textTime;

    public UILabel textContent;
    #endregion

    #region PageRecharge
    //被折合的干宝数目
    public UILabel textRechargedBone;
    //累计获得的点数
    public UILabel textRechargedSpecial;

    //充值活动 ItemContent:item组织的容器
    public Com.Zalsafen.Common.UI.YxUIWrapContent rechargeContent;
    #endregion


    #region PageQiandao
    //在线时间
    public UILabel textOnlineTime;
    public Com.Zalsafen.Common.UI.YxUIWrapContent onlineContent;
    //当前已经拥有的点数
    public UILabel textCurrentSpecial;
    #endregion

    #region PageExchange
    //当前兑换活动中可用的兑换品
    public CommonActivityExchangeItem[] exchangeArray;
    #endregion

    #region PageVip
    //VIP活动的奖励领取
    public Com.Zalsafen.Common.UI.YxUIWrapContent vipContent;
    #endregion

    #region PageRegister
    //累计注册点数
    public UILabel textRegisterSpecial;

    public Com.Zalsafen.Common.UI.YxUIWrapContent registerContent;
    #endregion

    #region PageBuy

    public Com.Zalsafen.Common.UI.YxUIWrapContent buyContent;
    #endregion

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] {topic, textTime, textContent, textRechargedBone, textOnlineTime, textCurrentSpecial, textRechargedSpecial, textRegisterSpecial });
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public static void OpenUI()
    {
        //如果用户在base.actStartTime的时间之前进入活动的话，就显示NoticeUI
        DateTime startTime = CommonUtils.DateParse(BaseData.actStartTime);
        if (BaseData.nowServerDateTime < startTime)
        {
            // Days truncates, so the +1 counts a partial day as a whole one. A start 2 days 12
            // hours away gives Days 2, and the notice says 3.
            int days = (startTime - BaseData.nowServerDateTime).Days + 1;
            NoticeUI.INote(string.Format(LocalLang.SOME_DAYS_LATER_START, days));
            return;
        }

        UIParent.AddUIToLayer<SummerActivityUI>(UILayerDef.MiddleLayer, false, null, null);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseUI()
    {
        UIParent.RemoveUI<SummerActivityUI>();
    }

    private void Awake() {
        // Start's first tab click and every list builder depend on the instance and logic set
        // here. Awake runs before Start, so both are ready when the first page sends its request.
        _i = this;
        logic = GetLogic<ActivityLogic>();

    }

    private void Start() {
        FreshLanguage();
        InitUI();
        //调起活动的主界面
        tabArray[0].OnTabClick();
    
    }

    private void InitUI() {
        GameTool.SetUILabelText(topic, LocalLang.LY_ACTIVITY);
        // tabArray needs at least five entries. Their order fixes the page index used by
        // OnTabClick and RefreshCurrentPanel: 0 first page, 1 check-in, 2 buy, 3 recharge, 4
        // exchange.
        tabArray[0].SetTabText(LocalLang.FIRST_PAGE);
        tabArray[1].SetTabText(LocalLang.CHECK_IN);
        tabArray[2].SetTabText(LocalLang.BUY);
        tabArray[3].SetTabText(LocalLang.ACTIVITY_RECHARGE);
        tabArray[4].SetTabText(LocalLang.ACTIVITY_EXCHANGR);
    
    }

    /// <summary>
    /// 返回当前Tab页的Index
    /// </summary>
    /// <returns></returns>
    public int GetCurrentPageIdx()
    {
        return currentPageIdx;
    }
   
    /// <summary>
    /// tab按下调用
    /// </summary>
    /// <param name="tab"></param>
    public void OnTabClick(CommonActivityUITab tab)
    {

        if (tab == null)
            return;
        //这里暂时可以限制没有处理相同tab，但是后续加时间限制的时候就不能直接的return，由于每次请求服务器都会返回主界面消息，所以会覆盖掉活动类型切换的tab
        if (tab == currentTab)
            return;

        // The page index is the tab's position in tabArray. A tab not in the array gives -1: it
        // still becomes currentTab and is opened, but no page is built and currentPageIdx keeps
        // its old value.
        int idx = Array.IndexOf(tabArray, tab);

        // Null only before the first tab has been opened, because currentTab is only ever set to a
        // non-null tab.
        if (currentTab != null)
        {
            currentTab.OnClose();
        }
        
        currentTab = tab;        
        currentTab.OnOpen();

        switch (idx)
        {
            case 0:
                currentPageIdx = 0;
                // The first page builds no list: it shows the dates and sends the activity-list
                // request. RefreshCurrentPanel has no case 0, so a reply that arrives while this
                // page is current refreshes nothing.
                InitFirstPanel();
                break;
            case 1:
                currentPageIdx = 1;
                InitQiandaoActivityPanel();
                break;
            case 2:
                currentPageIdx = 2;
                InitBuyPanel();
                break;
            case 3:
                currentPageIdx = 3;
                InitRechargePanel();
                break;
            case 4:
                currentPageIdx = 4;
                InitExchangePanel();
                break;

            default:break;
        }
        
    }

    /// <summary>
    /// 根据tab信息刷新Panel
    /// </summary>
    public void RefreshCurrentPanel()
    {
        // Rebuilds the current page from CommonActivityMgr's latest data and is called from the
        // server callback. Index 0 and unknown indexes do nothing.
        switch (currentPageIdx)
        { 
            case 1:
                InitQiandaoActivityPanel();
                break;
            case 2:
                InitBuyPanel();
                break;
            case 3:
                InitRechargePanel();
                break;
            case 4:
                InitExchangePanel();
                break;
            default:
                break;
        }
    }

    private void InitFirstPanel()
    {
        // The dates are shown as the raw actStartTime and actEndTime strings, joined with "~".
        GameTool.SetUILabelText(textTime, LocalLang.ACTIVITY_TIME + ":" + BaseData.actStartTime + "~" + BaseData.actEndTime);
        GameTool.SetUILabelText(textContent, LocalLang.CHRISTMAS_ACTIVITY_CONTENT);

        SendInitMsg();
    }

    /// <summary>
    /// 刷新充值活动，积累干宝页面
    /// </summary>
    public void InitRechargePanel()
    {
        GameTool.SetUILabelText(textRechargedSpecial, CommonActivityMgr.i.actPoints.ToString());
        GameTool.SetUILabelText(textRechargedBone, string.Format(LocalLang.TOTAL_RECHARGE_BONE, CommonActivityMgr.i.rechargeBones));

        List<CommonActivityData> list = CommonActivityMgr.i.GetActivityDataListByType((int)ActivityType.RECHARGE);
        List<string> awardIdList = CommonActivityMgr.i.GetAwardIdList();
        List<YxWrapItemData> shows = new List<YxWrapItemData>();
        for (int i = 0; i < list.Count; i++)
        {
            CommonActivityData data = list[i];
            // Award ids are compared as strings, and a claimed id takes priority. Otherwise the
            // entry is claimable once rechargeBones reaches val: 500 recharged bones against val
            // 300 gives CanReceive, and against val 800 gives CannotReceive.
            if (awardIdList.Contains(data.id.ToString()))
                data.btnState = ReceiveBtnState.HasReceived;
            else if (CommonActivityMgr.i.rechargeBones >= data.val)
                data.btnState = ReceiveBtnState.CanReceive;
            else
                data.btnState = ReceiveBtnState.CannotReceive;

            shows.Add(data);
        }
        rechargeContent.ItemList = shows;
        
    }

    /// <summary>
    /// 填充签到活动的界面
    /// </summary>
    public void InitQiandaoActivityPanel()
    {
        // The check-in page writes to textRegisterSpecial and fills registerContent; the
        // onlineContent and textOnlineTime fields are not touched here.
        GameTool.SetUILabelText(textRegisterSpecial, CommonActivityMgr.i.actPoints.ToString());
        List<CommonActivityData> list = CommonActivityMgr.i.GetActivityDataListByType((int)ActivityType.REGISTER);
        List<YxWrapItemData> data = new List<YxWrapItemData>();
        List<string> awardIdList = CommonActivityMgr.i.GetAwardIdList();
        for (int i = 0; i < list.Count; i++)
        {
            CommonActivityData item = list[i];
            DateTime startTime = CommonUtils.DateParse(BaseData.actStartTime);            
            // curSgin is the ceiling of the days elapsed since actStartTime. 2.3 days gives 3 and
            // exactly 2 days gives 2, so the first day after the start is day 1. Only the entry
            // whose val equals today's number is claimable, and earlier unclaimed days stay
            // CannotReceive.
            int curSgin = (int)Mathf.Ceil((float)(BaseData.nowServerDateTime.Subtract(startTime).TotalDays));
            if (awardIdList.Contains(item.id.ToString()))
                item.btnState = ReceiveBtnState.HasReceived;
            else if (curSgin == item.val)
                item.btnState = ReceiveBtnState.CanReceive;
            else
                item.btnState = ReceiveBtnState.CannotReceive;

            data.Add(item);
        }
        
        registerContent.ItemList = data;
    }

    /// <summary>
    /// 填充兑换活动的界面
    /// </summary>
    public void InitExchangePanel()
    {
        GameTool.SetUILabelText(textCurrentSpecial, CommonActivityMgr.i.actPoints.ToString());
        List<CommonActivityData> list = CommonActivityMgr.i.GetActivityDataListByType((int)ActivityType.EXCHANGE);
        for (int i = 0; i < list.Count; i++)
        {
            CommonActivityData data = list[i];
            // Exchange entries are only ever CanReceive or CannotReceive, decided by actPoints
            // against val. For example, 120 points against val 100 is CanReceive.
            if (CommonActivityMgr.i.actPoints >= data.val)
                data.btnState = ReceiveBtnState.CanReceive;
            else
                data.btnState = ReceiveBtnState.CannotReceive;
        }

        // exchangeArray is a fixed set of slots. Slot i shows entry i, slots past the list's end
        // are hidden, and entries beyond exchangeArray.Length are not shown at all.
        for (int i = 0; i < exchangeArray.Length; i++)
        {
            if (i >= list.Count)
            {
                GameTool.SetActive(false, exchangeArray[i].gameObject);
            }
            else
            {
                GameTool.SetActive(true, exchangeArray[i].gameObject);
                exchangeArray[i].SetData(list[i], 0);
            }
        }
    }

    /// <summary>
    /// 填充VIP礼包活动的界面
    /// </summary>
    public void InitVipPanel()
    {
        List<CommonActivityData> list = CommonActivityMgr.i.GetActivityDataListByType((int)ActivityType.VIP);
        List<YxWrapItemData> data = new List<YxWrapItemData>();
        List<string> awardIdList = CommonActivityMgr.i.GetAwardIdList();

        for (int i = 0; i < list.Count; i++)
        {
            CommonActivityData item = list[i];
            // Below VIP level 6 every entry is CannotReceive, even one already claimed. At level 6
            // or above, claimed ids come first, then TotalBone is compared against val.
            if (UserMgr.i.MyUserData.VipLevel >= 6)
            {
                if (awardIdList.Contains(item.id.ToString()))
                    item.btnState = ReceiveBtnState.HasReceived;
                else if (UserMgr.i.MyUserData.moneyData.TotalBone >= item.val)
                    item.btnState = ReceiveBtnState.CanReceive;
                else
                    item.btnState = ReceiveBtnState.CannotReceive;
            }
            else
                item.btnState = ReceiveBtnState.CannotReceive;
            data.Add(item);
        }
        vipContent.ItemList = data;
    }

    /// <summary>
    /// 填充优惠礼包活动的界面
    /// </summary>
    public void InitBuyPanel()
    {
        List<CommonActivityData> list = CommonActivityMgr.i.GetActivityDataListByType((int)ActivityType.BUY);
        List<YxWrapItemData> data = new List<YxWrapItemData>();
        List<string> awardIdList = CommonActivityMgr.i.GetAwardIdList();
        for (int i = 0; i < list.Count; i++)
        {
            CommonActivityData item = list[i];
            // Claiming needs both conditions: TotalBone at least val and rechargeBones at least
            // payPoint. For example, 1000 bones and 50 recharged against val 800 and payPoint 100
            // gives CannotReceive.
            if (awardIdList.Contains(item.id.ToString()))
                item.btnState = ReceiveBtnState.HasReceived;
            else if (UserMgr.i.MyUserData.moneyData.TotalBone >= item.val &&CommonActivityMgr.i.rechargeBones >= item.payPoint)
                item.btnState = ReceiveBtnState.CanReceive;
            else
                item.btnState = ReceiveBtnState.CannotReceive;

            data.Add(item);
        }

        buyContent.ItemList = data;
        //设置当前界面在父级的位置x置为0，不然每次由于刷新 ，到别的界面都会加偏移；

        buyContent.transform.parent.localPosition = new Vector3(0,buyContent.transform.parent.localPosition.y,buyContent.transform.parent.localPosition.z);
        //设置当前panel的offset在x方向上归零；
        
            UIPanel parentPanel = buyContent.transform.parent.GetComponent<UIPanel>();
            // NGUI scrolling moves the panel's position and clipOffset together, so both x values
            // are reset to bring the list back to its left edge with the clipping aligned.
            parentPanel.clipOffset = new Vector2(0, parentPanel.clipOffset.y);
        
    }
    #region 发消息
    /// <summary>
    /// Sends type 0 with no id, and SummerActivityUICallBack receives the reply.
    /// </summary>
    public void SendInitMsg()
    {
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.uiCallback = SummerActivityUICallBack;
        logic.SendCommonActivityMsg(0, dto);
    }
    #endregion

    #region Response
    /// <summary>
    /// Static so that item rows can pass it as the callback without a window reference. Every case
    /// checks dto.IsSuccess and reaches the window only through i. All cases except "1" show their
    /// success notice even when i is null.
    /// </summary>
    public static void SummerActivityUICallBack(BaseDto dto)
    {
        //type为接口名字
        string type = dto.cmd;
        switch (type)
        {
            //获取活动列表
            case "1":

                //此时界面可能已经关闭，那么获取回消息的时候，就不响应了
                if (dto.IsSuccess && i != null)
                {
                    i.RefreshCurrentPanel();
                }
                break;
            //兑换充值活动的干宝
            case "4":
            // Commands "4" and "7" share one handler and the recharge success notice.
            case "7":
                if (dto.IsSuccess)
                {
                    if (i != null)
                    {
                        i.RefreshCurrentPanel();
                    }
                    NoticeUI.INote(LocalLang.SUCCESS_GET_RECHARGE);
                }
                break;
            //累计注册的活动
            case "3":
                if (dto.IsSuccess)
                {
                    if (i != null)
                    {
                        i.RefreshCurrentPanel();
                    }
                    NoticeUI.INote(LocalLang.SUCCESS_GET_EXCHANGE);
                }
                break;
            //今日特惠的活动
            case "8":
            case "10":
                if (dto.IsSuccess)
                {
                    if (i != null)
                    {
                        i.RefreshCurrentPanel();
                    }
                    NoticeUI.INote(LocalLang.BUY_SUCC);
                }
                break;
            //签到的活动
            case "11":
                if (dto.IsSuccess)
                {
                    if (i != null)
                    {
                        i.RefreshCurrentPanel();
                    }
                    NoticeUI.INote(LocalLang.SIGN_SUCCESS);
                }
                break;
            // Unlisted cmd values are ignored, and so is any failed reply.
            default:
                break;
        }
    }
    #endregion
}
