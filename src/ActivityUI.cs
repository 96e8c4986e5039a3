/*
 * Hosts the activity window with three tabs: an intro text, a recharge-reward list and an exchange
 * list. Awake stores the instance in the static accessor, which ActivityRechargeItem reads for its
 * callback, and caches ActivityLogic. Start, which needs that cached logic, requests activity data
 * and opens the intro tab. Server replies arrive in ActivityUICallBack, which re-runs
 * UpdateCurrentPanel so the visible tab recomputes each entry's claim state from
 * CommonActivityMgr.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Dto;
using UnityEngine;

/// <summary>
/// 活动UI.
/// </summary>
public class ActivityUI : YxBaseUI
{
	public UILabel lblTopic;

	public GameObject btnClose;
	public GameObject btnActivity;
	public UISprite sprActivity;
	public UILabel lblBtnActivity;
	public GameObject btnRecharge;
	public UISprite sprRecharge;
	public UILabel lblBtnRecharge;
	public GameObject btnExchange;
	public UISprite sprExchange;
	public UILabel lblBtnExchange;

	public Transform tfActivity;
	public UILabel lblActivity;

	public Transform tfRecharge;
	public GameObject recharge;
	public UILabel lblRecharge;
	public UILabel lblMyPayPoint;

	public YxUIWrapContent rechargeContent;

	public Transform tfExchange;
	public ActivityExchangeItem[] exchangeItems;
	public UILabel lblMyActPoint;

	private bool hasSendGetMsg;

	/// <summary>
	/// Set in Awake to the most recently awakened window.
	/// </summary>
	private static ActivityUI _i;
	public static ActivityUI i {
		get
		{
			return _i;
		}
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont (new UILabel[]{lblActivity,lblTopic,lblBtnActivity,lblBtnRecharge,lblBtnExchange,lblRecharge, lblMyPayPoint});	
	}

	/// <summary>
	/// Adds the window to the middle layer; its Awake and Start then perform the initial data
	/// request.
	/// </summary>
	public static void OpenUI(){
		UIParent.AddUIToLayer<ActivityUI>(UILayerDef.MiddleLayer,false,null,null);
	}

	public void CloseUI(){
		UIParent.RemoveUI<ActivityUI>();
	}
	
	private ActivityLogic logic;
	void Awake()
	{
		_i = this;
		logic = this.GetLogic<ActivityLogic> ();
	}
	
	// Use this for initialization
	void Start ()
	{
		InitText ();
		ActivityDto activityDto = Com.Zalsafen.Game.Tool.GameTool.GetDto<ActivityDto> ();
		activityDto.uiCallback = ActivityUICallBack;
		logic.SendGetMsg(activityDto);
		OnTab (btnActivity);
	}

	private void InitText()
	{
		FreshLanguage ();
		lblActivity.text = string.Format(LocalLang.NEW_ACTIVITY_INTRODUCTIONS, Com.Zalsafen.Common.Data.BaseData.actStartTime, Com.Zalsafen.Common.Data.BaseData.actEndTime);
		lblTopic.text = LocalLang.ACTIVITY_HAPPY_NEWYEAR;
		lblBtnActivity.text = LocalLang.ACTIVITY;
		lblBtnRecharge.text = LocalLang.VIP.VIP_PAY;
		lblBtnExchange.text = LocalLang.ACTIVITY_EXCHANGR;
		lblRecharge.text = LocalLang.ACTIVITY_RECHARGE;
	}

	public void OnBtnClick(GameObject btn)
	{				
		AudioFactory.i.PlayBtnClickOk();
		// The recharge object sends the player to the shop and closes this window; any other
		// object is ignored.
		if (btn == btnActivity ||
		    btn == btnRecharge ||
		    btn == btnExchange
		    ) {
			OnTab(btn);
		} else if (btn == recharge) {
			ShopUI.OpenUI (0, 4, 0);
			CloseUI ();
		}
	}

	/// <summary>
	/// Each tab sprite takes one name when selected and another otherwise; only the matching panel
	/// is shown, then the data refresh runs for it.
	/// </summary>
	private void OnTab(GameObject tab)
	{
		sprActivity.spriteName = (tab == btnActivity ? "3" : "4");
		sprRecharge.spriteName = (tab == btnRecharge ? "3" : "4");
		sprExchange.spriteName = (tab == btnExchange ? "3" : "4");
		tfActivity.gameObject.SetActive (tab == btnActivity);
		tfRecharge.gameObject.SetActive (tab == btnRecharge);
		tfExchange.gameObject.SetActive (tab == btnExchange);
		currentTab = tab;
		UpdateCurrentPanel ();
	}
	
	private GameObject currentTab = null;
	/// <summary>
	/// Nothing is rebuilt for the intro tab. For the other two, each entry defaults to CanReceive,
	/// becomes HasReceived if its id is in the claimed-award list, and otherwise is compared with
	/// the player's points: recharge bones for recharge, activity points for exchange. Example: val
	/// 100 with rechargeBones 80 gives CannotReceive.
	/// </summary>
	public void UpdateCurrentPanel()
	{
		if (currentTab == btnActivity)
			return;
		// If currentTab matches neither button, type stays 0 and neither branch at the end fills a
		// panel.
		int type = 0;
		if (currentTab == btnRecharge) {
			type = (int)ActivityType.RECHARGE;
		}else if (currentTab == btnExchange) {
			type = (int)ActivityType.EXCHANGE;
		}
		List<CommonActivityData> actDatas = CommonActivityMgr.i.GetActivityDataListByType (type);
		List<YxWrapItemData> datas = new List<YxWrapItemData>();
		int size = actDatas.Count;
		List<string> awardIdList = CommonActivityMgr.i.GetAwardIdList ();
		for (int i = 0; i < size; i++) {
			CommonActivityData data = actDatas[i];
			// The state is written onto the data objects returned by CommonActivityMgr, so the
			// rows and exchange items read it from those same objects.
			data.btnState = SummerActivityUI.ReceiveBtnState.CanReceive;
			if (awardIdList.Contains (data.id.ToString ())) {
				data.btnState = SummerActivityUI.ReceiveBtnState.HasReceived;
			} else if (type == (int)ActivityType.RECHARGE){
				if (CommonActivityMgr.i.rechargeBones >= data.val) {
					data.btnState = SummerActivityUI.ReceiveBtnState.CanReceive;
				}
				else {
					data.btnState = SummerActivityUI.ReceiveBtnState.CannotReceive;
				}
			}else if (type == (int)ActivityType.EXCHANGE){
				if (CommonActivityMgr.i.actPoints >= data.val) {
					data.btnState = SummerActivityUI.ReceiveBtnState.CanReceive;
				}
				else {
					data.btnState = SummerActivityUI.ReceiveBtnState.CannotReceive;
				}
			}
			datas.Add(data);
		}
		if (type == (int)ActivityType.RECHARGE) {
			// The wrap container receives the whole list and is scrolled back to its start.
			rechargeContent.ItemList = datas;
			rechargeContent.ResetPostion();
			lblMyPayPoint.text = string.Format(LocalLang.HAVE_SOME_PAY_POINT, CommonActivityMgr.i.rechargeBones);
		}else if (type == (int)ActivityType.EXCHANGE){
			if (datas.Count>0) {
				// With fewer entries than exchange slots, the surplus slots repeat the first
				// entry; with no entries the slots keep what they showed before.
				for (int j = 0; j < exchangeItems.Length; j++) {
					int realIndex = j;
					if (realIndex >= datas.Count) {
						realIndex = 0;
					}
					exchangeItems[j].SetExchangeData(actDatas[realIndex]);
				}
			}
			lblMyActPoint.text = CommonActivityMgr.i.actPoints.ToString();
		}
	}

	public void UpdateMyActPoint(int actPoint)
	{
		lblMyActPoint.text = actPoint.ToString ();
	}
	
	public void SendGetRechargeMsg() {
		ActivityDto activityDto = Com.Zalsafen.Game.Tool.GameTool.GetDto<ActivityDto> ();
		activityDto.uiCallback = ActivityUICallBack;
		logic.SendGetRechargeMsg (activityDto);
	}
	
	/// <summary>
	/// Dispatches on the reply's command string, and only successful replies act: commands 1 and 3
	/// refresh the visible tab, 4 only shows a notice, and other commands are ignored.
	/// </summary>
	public void ActivityUICallBack(BaseDto dto)
	{
		switch (dto.cmd) 
		{
		case "1":
		{
			if (dto.IsSuccess) {
				UpdateCurrentPanel();
			}
		}
			break;
		case "4":
		{
			if (dto.IsSuccess) {
				NoticeUI.INote(LocalLang.SUCCESS_GET_RECHARGE);
			}
		}
			break;
		case "3":
		{
			if (dto.IsSuccess) {
				// uiCallbackParam is cast to the exchanged item id; one specific id gets its own
				// notice plus a data re-sync, all others the general notice.
				string itemId = (string)dto.uiCallbackParam;
				if(itemId == "60100701")//给玩家发送积分兑换后刷新自己的积分
				{
					NoticeUI.INote(LocalLang.SUCCESS_GET_EXCHANGE_PET);
					Com.Zalsafen.Game.Tool.CallFunctions.PingPongData ();
				}else{
					NoticeUI.INote(LocalLang.SUCCESS_GET_EXCHANGE);
				}
				UpdateCurrentPanel();
			}
		}
			break;
		}
	}
}
