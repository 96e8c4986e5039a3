/*
 * Shows a form where the player enters an adoption code, submits it through PetLogic and reports
 * the outcome in a notice. A static flag set by OpenUI records whether the window was reached from
 * the player's own info screen. When it is set, Start shows an extra prompt and GC reopens that
 * screen on close. The flag keeps its value until the next OpenUI call.
 */
using System;
using Com.Zalsafen.Common.Dto;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// 领养UI.
/// </summary>
public class AdoptUI : YxBaseUI {

    public UILabel lbTitle;
    public UILabel lbDesc;
    public UILabel lbHint;
    public UILabel lbConfirm;

    public UIInput iptCode;

    /// <summary>
    /// Static, so it is shared across openings; OpenUI's default argument resets it to false.
    /// </summary>
    static bool m_bIsOpenSelfUI = false;

    public static void OpenUI(bool bIsOpenSelfUI = false)
	{
		UIParent.AddUIToLayer<AdoptUI>(UILayerDef.MiddleLayer);
        m_bIsOpenSelfUI = bIsOpenSelfUI;
	}

	void Start()
    {
        FreshLanguage();

        lbTitle.text = LocalLang.ADOPT_TITLE;
        lbDesc.text = LocalLang.SEND_HINT;
        lbHint.text = LocalLang.INPUT_ADOPT_CODE;
        lbConfirm.text = LocalLang.CONFIRM;

        if(m_bIsOpenSelfUI)
        {
            NoticeUI.INote(LocalLang.INPUT_ADOPT_CODE);
        }
	}

	public override void FreshLanguage()
	{
		base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]{lbTitle, lbDesc, lbHint, lbConfirm });
        GameTool.SetInputFont(new UIInput[]{iptCode});

    }

	/// <summary>
	/// Closing removes the window and plays a sound; when opened from the info screen, it returns
	/// there with the player's own data.
	/// </summary>
	public override void GC()
    {
		base.GC();

        UIParent.RemoveUI<AdoptUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx",false);

        if(m_bIsOpenSelfUI)
        {
            SelfInfoUI.Open(UserMgr.i.MyUserData);
        }
	}

    /// <summary>
	/// OnClickConfirm
	/// </summary>
	public void OnClickConfirm ()
    {
        // An empty code stops here with an alert, so no request is sent.
        if (CommonUtils.IsEmpty(iptCode.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_ADOPT_CODE);
            return;
        }


        PetDto dto = GameTool.GetDto<PetDto>();
        dto.adoptCode = iptCode.value;
        dto.uiCallback = this.FreshUI;
        this.GetLogic<PetLogic>().ReqAdopt(dto);
        
	}
    public override void FreshUI(BaseDto dto)
    {

        base.FreshUI(dto);
        if(dto.IsSuccess)
        {
            NoticeUI.INote(LocalLang.ADOPT_SUC);
        }
        else
        {
            
            // retType 1 gets its own notice; every other failure gets the generic one.
            if(dto.retType == 1)
            {
                NoticeUI.INote(LocalLang.ADOPT_NOT_MAIN_PET);
            }
            else
            {
                NoticeUI.INote(LocalLang.ADOPT_FAIL);
            }
            

        }
        


    }

	/// <summary>
	/// OnClickClose
	/// </summary>
	public void OnClickClose ()
	{		
        GC();
	}
}
