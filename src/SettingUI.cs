/*
 * Settings panel. Music and sound-effect toggles save a 1 or 0 to PlayerPrefs and set the
 * AudioFactory flags, and other buttons open the about page, the email change screen and the login
 * awards screen. Start copies the current audio flags, sets the label texts, shows or hides
 * buttons by platform code, then picks the toggle sprites. Account switching goes through a
 * confirm tip to OnClickOk, which logs out through the platform or clears the locally stored
 * account. Both routes end with Global.i.GC().
 */
using System;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
public class SettingUI : YxBaseUI
{
    public UILabel music_lbl;
    public UILabel effect_lbl;
    public UILabel aboutUs_lbl;
    public UILabel switchAccountlbl;
    public UILabel lblChgEmail;
    public UILabel setting_Title;
    public GameObject goChgEmail;
    public GameObject switchAccountBtn;
    public GameObject aboutBtn;


    public UISprite musicSprite;
    public UISprite effectSprite;

    /// <summary>
    /// Overwritten from AudioFactory in Start, so these defaults only last until then.
    /// </summary>
    bool IsHaveMusic = true;
    bool IsHaveEffect = true;

    private static SettingUI ins;
    public static SettingUI i { get { return ins; } }

    #region 静态接口

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<SettingUI>(UILayerDef.MiddleLayer, false, null, null);
    }

    #endregion

    #region 界面任务接口

    #region 账户切换
    /// <summary>
    /// 账户切换
    /// </summary>
    public void OnClickSwitchAccount()
    {
        // On platform "2100" the button does not switch accounts. It sends the nickname, plate and
        // level to the native side and then makes the showGameCenter call, which matches the
        // SUBMIT_INFO label set in InitUI.
        if (YxPlat.GetPlat() == "2100")
        {
            NativeDto dto = GameTool.GetDto<NativeDto>();
            dto.realMethod = "submitInfo";

            dto.nickName = UserMgr.i.MyUserData.m_NickName;
            dto.plate = UserMgr.i.MyUserData.nPlate;
            dto.level = UserMgr.i.MyUserData.m_nLv.ToString();
            YxPlat.CallNativeJSON("submitInfo", dto);

            YxPlat.CallNativeJSON("showGameCenter", null);
        }
        else
        {
            // Web platforms and "602" only get an alert. All others get a confirm tip whose
            // confirm button runs OnClickOk.
            if (YxPlat.GetCurrentPlatform().WebPlat())
            {
                TipMgr.i.Alert("web" + LocalLang.CANT_OPT);
                return;
            }
            else if (YxPlat.GetPlat() == "602")
            {
                TipMgr.i.Alert("facebook" + LocalLang.CANT_OPT);
                return;
            }
            else if (YxPlat.GetPlat() == "602")
            {
                TipMgr.i.Alert(LocalLang.CANT_OPT);
                return;
            }

            TipParam tip = new TipParam(string.Empty, LocalLang.CANCEL_CURRENT_USER, LocalLang.CONFIRM, OnClickOk, null,
                LocalLang.CANCEL, OnClickCancel, null, TipLevel.TIP);
            TipMgr.i.AddTip(tip);
        }
    }

    /// <summary>
    /// 绑定账户赠送
    /// </summary>
    public void OnClickFirstCharge()
    {
        UIParent.AddUIToLayer<LoginAwardsUI>(UILayerDef.MiddleLayer, false, null, null);
        // LoginAwardsUI.i must be available as soon as AddUIToLayer returns, because the state is
        // set before this panel closes.
        LoginAwardsUI.i.mState = LoginAwardsUI.State.LoginAwards;
        CloseUI();
    }
    #endregion

    /// <summary>
    /// 关于我们
    /// </summary>
    public void OnClickAboutUs()
    {
        Application.OpenURL(YxCfgMgr.i.yxCfgData.aboutURL);
    }

    void CallBackConfirmMinuPlatLogout(object param)
    {
        PlatLogout();
    }
    #region 切换账户

    /// <summary>
    /// 切换账户
    /// </summary>
    void PlatLogout()
    {
        // Runs the same three steps as the default branch of OnClickOk; it is reached from the
        // "800" confirm.
        YxPlat.GetCurrentPlatform().Logout();
        Global.i.GC();
        LoadUI.isSwitchAccount = true;
    }
    /// <summary>
    /// 有效点击确认进行切换账户
    /// </summary>
    /// <param name="param"></param>
    public void OnClickOk(object param)
    {
        // When the platform handles login, "800" asks for confirmation before PlatLogout, "900"
        // only shows a hint and stays logged in, and any other platform logs out at once.
        if (YxPlat.GetCurrentPlatform().PlatLogin())
        {
            if (YxPlat.GetPlat() == "800")
            {
                TipMgr.i.Confirm(LocalLang.SWITCH_ACCOUNT_HINT_MINU, CallBackConfirmMinuPlatLogout, null);
            }
            else if (YxPlat.GetPlat() == "900")
            {
                TipMgr.i.Alert(LocalLang.SWITCH_ACCOUNT_HINT_HUWEI);
            }
            else
            {
                YxPlat.GetCurrentPlatform().Logout();
                Global.i.GC();
                LoadUI.isSwitchAccount = true;
            }
        }
        else
        {
            string inputAccount = string.Empty;
            string inputPassword = string.Empty;
            LoadMgr.i.TryGetAccount(out inputAccount, out inputPassword);
            // Only when both the stored account and password are empty does the bind-account
            // screen open; if either is present, the local account is cleared instead.
            if (CommonUtils.IsEmpty(inputAccount) && CommonUtils.IsEmpty(inputPassword))
            {
                BindAccountUI.OpenUI(BindCallBack);
            }
            else
            {
                LoadUI.isSwitchAccount = true;
                LoadMgr.i.ClearAccount();
                Global.i.GC();
            }
        }
    }

    public void BindCallBack(object param)
    {
        // After binding, the one-second wait comes before this panel closes and the account is
        // cleared.
        StartCoroutine(WaitForSecondsSwitch());
    }

    System.Collections.IEnumerator WaitForSecondsSwitch()
    {
        yield return new WaitForSeconds(1f);
        CloseUI();
        LoadMgr.i.ClearAccount();
        Global.i.GC();
    }
    #endregion
    /// <summary>
    /// 点击取消时回调
    /// </summary>
    /// <param name="param"></param>
    public void OnClickCancel(object param)
    {
    }
    #region 声音音效的设置

    /// <summary>
    /// 背景音乐打开或者关闭
    /// </summary>
    public void OnClickMusicBtn()
    {
        // The new state is saved as 1 or 0 under "IsPlaySound", pushed to AudioFactory and
        // redrawn.
        if (IsHaveMusic) IsHaveMusic = false;
        else IsHaveMusic = true;
        int isPlay = IsHaveMusic ? 1 : 0;
        UnityTools.SetPlayerPrefsInt("IsPlaySound", isPlay);
        AudioFactory.m_bMusicPlay = IsHaveMusic;
        FreshUI();
    }

    /// <summary>
    /// 背景音效打开或者关闭
    /// </summary>
    public void OnClickEffectBtn()
    {
        // Same toggle as music, saved under "IsPlayEffect" and applied to the sound-effect flag.
        if (IsHaveEffect) IsHaveEffect = false;
        else IsHaveEffect = true;
        int isPlay = IsHaveEffect ? 1 : 0;
        UnityTools.SetPlayerPrefsInt("IsPlayEffect", isPlay);
        AudioFactory.m_bSoundPlay = IsHaveEffect;
        FreshUI();
    }
    #endregion
    public void OnClickChgEmail()
    {
        ChgEmailUI.OpenUI();
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<SettingUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }


    #endregion

    #region Unity方法

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        // The flags are read before FreshUI so the sprites match the current audio state.
        IsHaveEffect = AudioFactory.m_bSoundPlay;
        IsHaveMusic = AudioFactory.m_bMusicPlay;
        FreshLanguage();
        InitUI();
        FreshUI();
    }

    private void InitUI()
    {
        music_lbl.text = LocalLang.MUSIC;
        effect_lbl.text = LocalLang.SOUND_EFFECT;
        setting_Title.text = LocalLang.SETTINGS;
        lblChgEmail.text = LocalLang.CHG_EMAIL_TITLE;
        GameTool.SetUILabelText(switchAccountlbl, YxPlat.GetPlat() == "2100" ? LocalLang.SUBMIT_INFO : LocalLang.SWITCH_ACCOUNT);
        GameTool.SetUILabelText(aboutUs_lbl, LocalLang.ABOUT_US);

        // The switch-account and about buttons are hidden on "2301" and "2300". The email button
        // is hidden on those and also on "700", "900", "800", "2100" and "1600".
        GameTool.SetActive(YxPlat.GetPlat() != "2301" && YxPlat.GetPlat() != "2300", switchAccountBtn, aboutBtn);

        bool isShowChgEmail = YxPlat.GetPlat() != "2301" && YxPlat.GetPlat() != "2300" && YxPlat.GetPlat() != "700" &&
                            YxPlat.GetPlat() != "900" && YxPlat.GetPlat() != "800" && YxPlat.GetPlat() != "2100"&&YxPlat.GetPlat() != "1600";

        GameTool.SetActive(isShowChgEmail, goChgEmail);
    }

    private void FreshUI()
    {
        // Each sprite has an on and an off name, so the icon reflects the flag set by the matching
        // toggle.
        if (IsHaveMusic)
        {
            musicSprite.spriteName = "Music";
        }
        else
        {
            musicSprite.spriteName = "forbiddenMusic";
        }

        if (IsHaveEffect)
        {
            effectSprite.spriteName = "Effect";
        }
        else
        {
            effectSprite.spriteName = "forbiddenEffect";
        }
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(music_lbl, effect_lbl, setting_Title, aboutUs_lbl, switchAccountlbl);
    }
    #endregion
}
