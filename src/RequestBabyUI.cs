/*
 * Panel for sending a baby request about the visited user. Init must be called with the
 * interaction data before use: it stores that data and fills the labels, including both nicknames.
 * Two toggles choose the state value, and OnClickSend passes it to InterLogic and records it on
 * the interaction data before hiding the panel.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Plat;
using Newtonsoft.Json;
using Com.Zalsafen.Common.JSON;

public class RequestBabyUI : YxBaseUI 
{
	public UILabel labTitle;
	public UILabel labDesc;
	public UILabel labSelect;
	public UILabel labSelfLeft;
	public UILabel labOtherLeft;
	public UILabel labSelfCode;
	
	public UILabel labSelfRight;
	public UILabel labOtherRight;

	public UILabel labOtherCode;
	
	public UILabel labSend;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	InterData interData;
	public void Init (InterData interData)
	{
		this.interData = interData;
		FreshLanguage ();
		labTitle.text = LocalLang.REQUEST_BABY_BIRTH_TITLE;
		labDesc.text = LocalLang.BABY_BIRTH_DESC;
		labSelect.text = LocalLang.SELECT_BIRTH_ALLOCATION;
		labSelfLeft.text = LocalLang.SELF;
		labOtherLeft.text = LocalLang.OTHER;
		labOtherRight.text = LocalLang.PRIORITY;
		labSelfRight.text = LocalLang.PRIORITY;
		labSend.text = LocalLang.SEND;

		labSelfCode.text = UserMgr.i.MyUserData.m_NickName;
		labOtherCode.text = UserMgr.i.VisitData.m_NickName;

	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont(new UILabel[]{labTitle,labDesc, labSelect, labSelfLeft, labOtherLeft, labSend, labOtherRight, labSelfRight, labSelfCode, labOtherCode});
	}

	/// <summary>
	/// Defaults to 2, the first toggle's value; the second toggle sets 3.
	/// </summary>
	int babyState = 2;

	public void OnClickSend ()
	{
		InterDto dto = GameTool.GetDto<InterDto> ();
		dto.interData = interData;
		dto.babyState = babyState;
		GetLogic<InterLogic> ().SenBabyReq (dto);
		// The chosen state is written to interData right after the request is sent, without
		// waiting for a reply.
		interData.baby = babyState;
		OnClose ();
	}

	public void OnValueChange1 ()
	{
		if (UIToggle.current.value) {
			babyState = 2;
		}
	}

	public void OnValueChange2 ()
	{
		if (UIToggle.current.value) {
			babyState = 3;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnClose () 
	{
		// Only deactivates the object; it is not removed through UIParent.
		GameTool.SetActive (false, gameObject);
	}
}
