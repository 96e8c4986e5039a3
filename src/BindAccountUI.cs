using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The screen that binds a name, a password and an e-mail for password recovery to the account
/// (LoginLogic.Bind, LoginDto cmd "3"), with the login screen's checks; once bound it runs the
/// caller's callback and closes.
/// </summary>
public class BindAccountUI : YxBaseUI
{
    public UILabel lbTitle;
    public UILabel lbAccount;
    public UILabel lbPsw;
    public UILabel lbEmail;
    public UIInput inputAccount;
    public UIInput inputPWD;
    public UIInput inputEmail;

    public static void OpenUI()
    {
        bindCallBack = null;
        UIParent.AddUIToLayer<BindAccountUI>(UILayerDef.MiddleLayer);
    }

    /// <summary>
    /// The callback given by SettingUI, to run once the account is bound.
    /// </summary>
    private static CallFunc bindCallBack;

    /// <summary>
    /// Opened from SettingUI's account switch when no account is saved: callBack is to run once
    /// the account is bound.
    /// </summary>
    public static void OpenUI(CallFunc callBack)
    {
        OpenUI();
        bindCallBack = callBack;
    }

    void Start()
    {
        FreshLanguage();
        lbTitle.text = LocalLang.BIND_ACCOUNT;
        lbAccount.text = LocalLang.ACCOUNT;
        lbPsw.text = LocalLang.PSW;
        lbEmail.text = LocalLang.EMAIL;
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbTitle, lbAccount, lbPsw, lbEmail);
        GameTool.SetInputFont(inputAccount, inputPWD, inputEmail);
    }

    /// <summary>
    /// Checks the name and password as the login screen does (a new name starts with a letter),
    /// then sends them with the e-mail.
    /// </summary>
    public void OnClickBind()
    {
        if (!GameTool.ValidLogin(true, inputAccount, inputPWD))
        {
            return;
        }
        LoginDto dto = dtoMgr.GetDto<LoginDto>();
        dto.userName = inputAccount.value;
        dto.pwd = inputPWD.value;
        dto.email = inputEmail.value;
        dto.uiCallback = FreshUI;
        GetLogic<LoginLogic>().Bind(dto);
    }

    /// <summary>
    /// The bind's reply: LoginAction has kept the account; the note tells it, the callback runs
    /// and the screen closes.
    /// </summary>
    public override void FreshUI(BaseDto dto)
    {
        if (!dto.IsSuccess)
        {
            return;
        }
        NoticeUI.INote(LocalLang.BIND_SUCC);
        UIParent.RemoveUI<BindAccountUI>();
        if (bindCallBack != null)
        {
            bindCallBack(null);
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<BindAccountUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}
