/*
 * Renders one row of a recharge-reward list inside a wrap container and lets the player claim that
 * reward. SetData receives a CommonActivityData, builds matching lists of reward item ids and
 * counts, and fills the icon slots from them. It then applies the button state that the owning
 * list computed beforehand. OnReceiveAward sends the claim through ActivityLogic with ActivityUI's
 * callback and switches the row to received.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class ActivityRechargeItem : YxWrapItemAttr
{
	public GameObject btnReceive;
	public UILabel lblBtnReceive;
	public GameObject objReceivedFlag;
	public UILabel lblReceived;
	public UILabel lblTopic;
	public UILabel lblCannotReceived;
	public UIGrid uiGrid;
	public UITexture[] iconArray;
	public UILabel[] awardNumArray;
	/// <summary>
	/// Set by SetData and read later by OnReceiveAward for the id to claim; it stays null when
	/// SetData was given null.
	/// </summary>
	public CommonActivityData mData;
	
	
	// Use this for initialization
	void Start()
	{
		InitText ();
	}

	private void InitText()
	{
		FreshLanguage ();
		lblBtnReceive.text = LocalLang.VIP.VIP_GET_ENERGY;
		lblReceived.text = LocalLang.VIP.VIP_GOT_ENERGY;
		lblCannotReceived.text = LocalLang.VIP.VIP_GET_ENERGY;
	}

	public override void FreshLanguage()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{lblBtnReceive, lblReceived, lblCannotReceived, lblTopic});	
		if (awardNumArray != null) {
			for (int i = 0; i < awardNumArray.Length; i++) {
				GameTool.SetUILabelFont (new UILabel[]{awardNumArray [i]});	
			}
		}
	}
	
	public override void SetData (YxWrapItemData data, int realIdx, int nIndex = 0) 
	{
		mData = (CommonActivityData)data;
		if (mData==null) {
			return;	
		}
		// itemIds and numList stay index-aligned: each reward adds one entry to both, in the fixed
		// order item, bone, activity point. Example: an empty itemId with boneNum 5 and actPoint 3
		// gives two icons, X5 then X3.
		List<string> itemIds = new List<string>();
		List<int> numList = new List<int>();
		if (!CommonUtils.IsEmpty(mData.itemId)) {
			itemIds.Add(mData.itemId);
			numList.Add(mData.itemNum);
		}
		if (mData.boneNum>0) {
			itemIds.Add("60c00101");
			numList.Add(mData.boneNum);
		}
		if (mData.actPoint>0) {
			itemIds.Add(CommonActivityMgr.ACT_ITEM_ID);
			numList.Add(mData.actPoint);
		}
		// Slots past the number of rewards are hidden; awardNumArray is indexed with the same i,
		// so it needs an entry for every icon slot that a reward fills.
		for (int i = 0; i < iconArray.Length; i++) {
			if (i >= itemIds.Count) {
				GameTool.SetActive(false, iconArray[i].gameObject);
			}
			else {
				GameTool.SetActive(true, iconArray[i].gameObject);
				GameTool.LoadAndSetIconTexure(itemIds[i], iconArray[i]);
				awardNumArray[i].text = "X" + numList[i];
			}
		}
		lblTopic.text=string.Format(LocalLang.ACTIVITY_GET_RECHARGE_AWARD,mData.val);
		SetItemState (mData.btnState);
	}
	
	public void SetItemState(SummerActivityUI.ReceiveBtnState state)
	{
		// HasReceived shows only the received flag; CanReceive shows a clickable button with the
		// claim label; CannotReceive shows a non-clickable button with a different sprite and the
		// cannot-receive label.
		btnReceive.SetActive(state != SummerActivityUI.ReceiveBtnState.HasReceived);
		objReceivedFlag.SetActive(state == SummerActivityUI.ReceiveBtnState.HasReceived);
		btnReceive.GetComponent<BoxCollider>().enabled = (state == SummerActivityUI.ReceiveBtnState.CanReceive);
		btnReceive.GetComponent<UISprite>().spriteName = (state == SummerActivityUI.ReceiveBtnState.CannotReceive?"10":"8");
		lblBtnReceive.gameObject.SetActive (state == SummerActivityUI.ReceiveBtnState.CanReceive);
		lblCannotReceived.gameObject.SetActive (state == SummerActivityUI.ReceiveBtnState.CannotReceive);
	}

	public void OnReceiveAward()
	{
		ActivityDto dto = GameTool.GetDto<ActivityDto>();
		dto.id = mData.id;
		dto.uiCallback = ActivityUI.i.ActivityUICallBack;
		this.GetLogic<ActivityLogic>().SendGetRechageItemMsg(dto);
		// The row is marked received as soon as the request is sent, without waiting for the
		// server callback, so it updates at once.
		mData.btnState = SummerActivityUI.ReceiveBtnState.HasReceived;
		SetItemState (mData.btnState);
	}
}
