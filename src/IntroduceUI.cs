/*
 * Shows an introduction panel. OpenUI adds the panel to the middle layer and stores the requested
 * type in a static field. On its first LateUpdate the panel fills its title and scrolling text
 * list from IntroduceMgr for that type. The static instance is set in Awake and cleared in
 * OnDestroy.
 */
using UnityEngine;
using System;

using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

public class IntroduceUI : YxBaseUI
{
    
	public UITextList textList;
	public UILabel label_Title;
	public UILabel label_content;
    public UIScrollBar scrollBar;

    private static Com.Zalsafen.Game.Manager.E_INTRODUCE_TYPE eType;
	private bool isFirst = true;
	private static IntroduceUI ins;
	public static IntroduceUI i 
	{
		get{
			return ins;
		}
	}
	#region 接口


	public static void OpenUI(Com.Zalsafen.Game.Manager.E_INTRODUCE_TYPE type)
	{
		UIParent.AddUIToLayer<IntroduceUI>(UILayerDef.MiddleLayer,false,null,null);
		eType = type;
	}


	void Awake()
	{
		ins = this;
		FreshLanguage();
	}

	void Start()
	{

		isFirst = true;

	}
	void LateUpdate()
	{
		// Filling waits for the first LateUpdate. By then OpenUI has returned, so eType holds the
		// requested type.
		if(isFirst)
		{
			InitUI();
			isFirst = false;
		}
	}

	public override void FreshLanguage ()
	{
		GameTool.SetUILabelFont(new UILabel[]{ label_Title});
		GameTool.SetUILabelFont(new UILabel[]{ label_content});
	}

	public void InitUI()
	{
		if (null != label_Title) 
		{
		   label_Title.text = Com.Zalsafen.Game.Manager.IntroduceMgr.i.GetIntroduceTitle(eType);
		}
		// Each newline-separated line of the introduction text becomes one entry of the text list.
		string [] arryTxt = Com.Zalsafen.Common.Tool.CommonUtils.Split(Com.Zalsafen.Game.Manager.IntroduceMgr.i.GetIntroduceText(eType),'\n');

		for (int i = 0; i < arryTxt.Length; i++) 
		{
			textList.Add(arryTxt[i]);
		}

		scrollBar.barSize = 0.2f;


	}
	void OnDestroy()
	{
		ins = null;
	}

	#endregion
				
	#region 按钮事件

	/// <summary>
	/// 关闭UI..
	/// </summary>
	public void CloseUI() 
	{
		UIParent.RemoveUI<IntroduceUI> ();
		AudioFactory.i.PlaySound ("Audio/Sound/btn_xx", false);
	}
	#endregion
}
