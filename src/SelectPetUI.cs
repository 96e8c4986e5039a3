/*
 * Shows the one or two newborn pets of a BabyData and lets the user pick one to name. OpenUI
 * stores the data in a static field before adding the panel, so Start can build the slots from it.
 * Both slots start hidden in Awake and are shown only for pets that exist. Picking works only when
 * CanChoose is set; otherwise the toggles are hidden and OnSend just alerts. OnClose clears the
 * instance, removes the panel and calls BabyMgr's Check.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Newtonsoft.Json;
using Com.Zalsafen.Common.JSON;

public class SelectPetUI : YxBaseUI 
{
	public UILabel labTitle;
	public UILabel labDesc;
	
	public UILabel labBlood1;
	public UILabel labBlood2;
	
	public UISprite icon1;
	public UISprite sex1;
	
	public UISprite icon2;
	
	public UISprite sex2;
	
	public UILabel lab1Sex;
	public UILabel lab1BloodTitle;
	
	public UISprite spr1Bg;
	public UILabel lab2Sex;
	
	public UILabel lab2BloodTitle;

	public UISprite spr2Bg;

	public GameObject gameO1;
	public GameObject gameO2;
	public GameObject gameOSend;

	// Use this for initialization

	void Start () 
	{
		Init ();
	}

	/// <summary>
	/// Static so that OpenUI can set it before the panel instance exists.
	/// </summary>
	static BabyData babyData;	//当前操作的宝宝



	public UIToggle togg1;
	public UIToggle togg2;

	/// <summary>
	/// Set by the toggles. It stays null until the user selects a pet, and OnSend rejects a null
	/// choice.
	/// </summary>
	private PetData curPetData;
	private List <PetData> showDatas;	//当前展示的小狗数据
	#region 外部接口

	public static SelectPetUI _i;
	public static SelectPetUI i
	{
		get
		{
			return _i;
		}
	}

	public static void OpenUI (BabyData babyData)
	{
		if (babyData == null) {
			DebugTool.LogError("===============================================出生数据为空");
			return;
		}
		SelectPetUI.babyData = babyData;
		UIParent.AddUIToLayer<SelectPetUI>(UILayerDef.MiddleLayer, false, null, null);
	}


	void Awake()
	{
		_i = this;
		GameTool.SetActive (gameO1, false);
		GameTool.SetActive (gameO2, false);
	}

	#endregion
	private Color COLOR_NV=new Color(229/255f,22/255f,138/255f,1);
	
	private Color COLOR_NAN=new Color(2/255f,160/255f,232/255f,1);

	void Init ()
	{
		FreshLanguage ();
		labTitle.text = LocalLang.CONGRATULATION;
		// Picks one of four texts by IsMyFirst and by whether petsDict holds exactly two entries.
		labDesc.text = babyData.IsMyFirst ? (babyData.petsDict.Count == 2 ? LocalLang.SLT_BABY_TWO : LocalLang.SLT_BABY_ONE) : (babyData.petsDict.Count == 2 ?  LocalLang.SLT_BABY_TWO_TA : LocalLang.SLT_BABY_ONE_TA);
		showDatas = babyData.GetValidPetDatas ();
		// With no valid pets, both slots stay hidden and nothing else is filled.
		if (showDatas == null || showDatas.Count == 0)
			return;
		DebugTool.LogError ("--------------------------------------------SelectPetUI: 1" + showDatas [0].ToString ());
		GameTool.SetActive (gameO1,true);

		// Slot one changes colour and background only for Male or Female, so any other value keeps
		// the prefab's look. Slot two treats every non-male pet as female.
		if(showDatas[0].Sex == SexDef.Male)
		{
			labBlood1.color = COLOR_NAN;
			spr1Bg.spriteName = SPR_NAME_SEX_BG_NAN;
		}
		else if(showDatas[0].Sex == SexDef.Female)
		{
			labBlood1.color = COLOR_NV;
			spr1Bg.spriteName = SPR_NAME_SEX_BG_NV;
		}
		GameTool.SetPetBlood (showDatas [0], lab1BloodTitle, labBlood1);
		icon1.spriteName = GameTool.GetPetIconSpriteName (showDatas [0]);
		sex1.spriteName = GetPetSexIconSpriteName (showDatas [0]);
		lab1Sex.text = LocalLang.GENDER;
		
		GameTool.SetActive (togg1.gameObject, babyData.CanChoose);
		// The second slot is filled only when exactly two valid pets exist; with more than two,
		// neither extra pet is shown.
		if (showDatas.Count == 2) {
			DebugTool.LogError ("--------------------------------------------SelectPetUI: 2" + showDatas [1].ToString ());
			GameTool.SetActive (gameO2,true);
			if(showDatas[1].Sex == SexDef.Male)
			{
				labBlood2.color = COLOR_NAN;
				spr2Bg.spriteName = SPR_NAME_SEX_BG_NAN;
			}
			else
			{
				labBlood2.color = COLOR_NV;
				spr2Bg.spriteName = SPR_NAME_SEX_BG_NV;
			}
			GameTool.SetPetBlood (showDatas [1], lab2BloodTitle, labBlood2);
			icon2.spriteName = GameTool.GetPetIconSpriteName (showDatas [1]);
			lab2Sex.text = LocalLang.GENDER;
			sex2.spriteName = GetPetSexIconSpriteName (showDatas [1]);
			GameTool.SetActive (togg2.gameObject, babyData.CanChoose);
		}
	}




	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{ labTitle, labDesc, labBlood1, labBlood2, lab1BloodTitle, lab1Sex, lab2BloodTitle, lab2Sex });
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
	private const string SPR_NAME_SEX_BG_NAN="33";
	private const string SPR_NAME_SEX_BG_NV="34";
	
	private const string SPR_NAME_SEX_NAN="37";
	private const string SPR_NAME_SEX_NV="38";
	/// <summary>
	/// Maps m_Gender "1" to the NAN icon; "2", null data or any other value gives the NV icon.
	/// </summary>
	public static string GetPetSexIconSpriteName(PetData data)
	{
		if(data == null)
			return SPR_NAME_SEX_NV;

		if("1" == data.m_Gender)
			return SPR_NAME_SEX_NAN;
		else if("2" == data.m_Gender)
			return SPR_NAME_SEX_NV;
		return SPR_NAME_SEX_NV;
	}

	/// <summary>
	/// 选择状态改变..
	/// </summary>
	public void OnValueChange1 ()
	{
		if (UIToggle.current.value) {
			curPetData = showDatas [0];
		}
	}

	/// <summary>
	/// 选择状态改变..
	/// </summary>
	public void OnValueChange2 ()
	{
		if (UIToggle.current.value) {
			curPetData = showDatas [1];
		}
	}

	/// <summary>
	/// 确认认领.
	/// </summary>
	public void OnSend() 
	{
		if (babyData.CanChoose) {//可以选择
			// When choosing is allowed, a pet must be selected; the name panel opens before this
			// one closes.
			if(curPetData == null)
			{
				TipMgr.i.Alert(LocalLang.LACK_SLT_DOG);
				return;
			}
			InputPetNameUI.OpenUI (babyData, curPetData);
			OnClose ();
		} else {
			TipMgr.i.Alert(LocalLang.OTHER_PRIORITY);
		}

	}

	public void OnClose ()
	{
		_i = null;
		GameTool.SetActive (gameObject, false);
		UIParent.RemoveUI<SelectPetUI> ();
		// BabyMgr's Check runs last, after the panel has been removed.
		BabyMgr.i.Check ();
	}
}
