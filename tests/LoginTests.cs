using System;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 6, jobs 1 to 4: the login screen's log in, register, password recovery and bind.
/// </summary>
[Collection("Engine")]
public class LoginTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        Time.timeScale = 1;
        server.Stop();
    }

    /// <summary>
    /// The start with no kept account: the automatic login fails and the login screen opens.
    /// </summary>
    private LoginUI OpenLoginUI()
    {
        TestHelpers.StartClient(server);
        // Tips an earlier game left waiting are passed over.
        while (Tip() != null)
        {
        }
        return UIParent.GetUI<LoginUI>();
    }

    /// <summary>
    /// The tip TipMgr shows next (its content), closed with its ok button.
    /// </summary>
    private static string Tip()
    {
        Engine.Step(0.05f);
        TipParam tip = TipMgr.i.curTip;
        TipMgr.i.OnClickOK();
        return tip == null ? null : tip.content;
    }

    private static bool Shown(Transform panel)
    {
        return panel.gameObject.activeSelf;
    }

    [Fact]
    public void LogInWithAnExistingAccount()
    {
        LoginUI ui = OpenLoginUI();
        ui.OnClickBtnExist();
        Assert.True(Shown(ui.tfAccount));
        Assert.False(Shown(ui.tfMain));

        ui.OnClickBtnLogin();
        Assert.Equal(LocalLang.INPUT_ACCOUNT, Tip());
        ui.inputAccount.value = "player 01";
        ui.OnClickBtnLogin();
        Assert.Equal(LocalLang.LIMIT_ACCOUNT, Tip());
        ui.inputAccount.value = "player01";
        ui.OnClickBtnLogin();
        Assert.Equal(LocalLang.INPUT_PSW, Tip());
        ui.inputPWD.value = "se";
        ui.OnClickBtnLogin();
        Assert.Equal(LocalLang.LIMIT_PSW, Tip());

        // The login goes out; a second try within 20 seconds is held back with a note.
        ui.inputPWD.value = "secret12";
        ui.OnClickBtnLogin();
        ui.OnClickBtnLogin();
        Engine.Step(0.05f);
        Assert.Equal(LocalLang.LOGIN_ING, UIParent.GetUI<NoticeUI>().labText.text);

        // The loading carries on through resources, achievements, user data and bag to the game.
        Assert.True(TestHelpers.RunUntil(() => GameBridge.yxClient.IsEnterGame, 20));
        Assert.Null(UIParent.GetUI<LoginUI>());
        Assert.NotNull(UIParent.GetUI<MenuUI>());
        Assert.NotNull(UIParent.GetUI<MainUI>());
        Assert.Equal(10001, UserMgr.i.MyUserId);
        Assert.Equal("Lucky", UserMgr.i.MyUserData.m_NickName);

        // The account is kept, bound: the next start's automatic login sends it.
        string account, password;
        Assert.True(LoadMgr.i.TryGetAccount(out account, out password));
        Assert.Equal("player01", account);
        Assert.Equal("secret12", password);
        Assert.True(LoadMgr.i.bIsHaveBind);
        BaseDto relogin = null;
        GameBridge.logicMgr.GetLogic<LoadLogic>().Login(d => relogin = d);
        Assert.True(TestHelpers.RunUntil(() => relogin != null, 10));
        Assert.True(relogin.IsSuccess);
        Assert.Equal("player01", relogin.GetSend<string>("user_name"));
    }

    [Fact]
    public void RegisterANewAccount()
    {
        LoginUI ui = OpenLoginUI();
        ui.OnClickBtnNew();
        Assert.True(Shown(ui.tfNewAcount));

        ui.OnClickNewConfirm();
        Assert.Equal(LocalLang.INPUT_NAME, Tip());
        ui.inputNewNickName.value = "Lucky";
        ui.OnClickNewConfirm();
        Assert.Equal(LocalLang.SEL_GENDER, Tip());

        // The result panel shows the plate number the server gave; the game waits meanwhile.
        ui.toggleNewMale.value = true;
        ui.OnToggleNewMale();
        ui.OnClickNewConfirm();
        Assert.True(TestHelpers.RunUntil(() => Shown(ui.tfRegisterEnd), 10));
        Assert.Equal("100001", ui.lblPlateVal.text);
        Assert.Equal(0f, Time.timeScale);

        // The account the server made is kept, not bound yet; OK carries the loading on.
        string account, password;
        Assert.True(LoadMgr.i.TryGetAccount(out account, out password));
        Assert.Equal("u10001", account);
        Assert.False(LoadMgr.i.bIsHaveBind);
        ui.OnClickRegisterOK();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(TestHelpers.RunUntil(() => GameBridge.yxClient.IsEnterGame, 20));
        Assert.NotNull(UIParent.GetUI<MainUI>());
        Assert.True(MainUI.i.mBtnBinAccount.activeSelf);
    }

    [Fact]
    public void RecoverAPassword()
    {
        LoginUI ui = OpenLoginUI();
        ui.OnClickFind();
        Assert.True(Shown(ui.tfFindPWD));

        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.INPUT_ACCOUNT, Tip());
        ui.inputFindAccount.value = "abc";
        ui.inputFindPlate.value = "12";
        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.INPUT_ACCOUNT, Tip());
        ui.inputFindAccount.value = "abcd";
        ui.inputFindPlate.value = "100001";
        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.INPUT_PSW, Tip());
        ui.inputFindPsw.value = "newpass1";
        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.CONFIRM_PSW_CANT_BE_NULL, Tip());
        ui.inputFindPswRepeat.value = "newpass2";
        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.PSW_DIAGREE, Tip());
        ui.inputFindPswRepeat.value = "newpass1";
        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.LIMIT_ACCOUNT, Tip());
        ui.inputFindAccount.value = "player01";
        ui.inputFindPsw.value = "new";
        ui.inputFindPswRepeat.value = "new";
        ui.OnClickBtnFindOK();
        Assert.Equal(LocalLang.LIMIT_PSW, Tip());

        // The request goes out; a second one within 5 seconds is held back with a note.
        ui.inputFindPsw.value = "newpass1";
        ui.inputFindPswRepeat.value = "newpass1";
        ui.OnClickBtnFindOK();
        ui.OnClickBtnFindOK();
        Engine.Step(0.05f);
        Assert.Equal(LocalLang.SENDING, UIParent.GetUI<NoticeUI>().labText.text);

        // Success is confirmed; its OK goes back to the first panel.
        Assert.True(TestHelpers.RunUntil(() => TipMgr.i.curTip != null && TipMgr.i.curTip.content == LocalLang.FIND_SUCCESS_HINT, 10));
        TipMgr.i.OnClickOK();
        Assert.True(Shown(ui.tfMain));
        Assert.False(Shown(ui.tfFindPWD));
    }

    [Fact]
    public void BindANameAndPasswordToTheAccount()
    {
        LoginUI ui = OpenLoginUI();
        ui.OnClickBtnExist();
        ui.inputAccount.value = "player02";
        ui.inputPWD.value = "secret22";
        ui.OnClickBind();

        Assert.True(TestHelpers.RunUntil(() => LoadMgr.i.bIsHaveBind, 10));
        string account, password;
        Assert.True(LoadMgr.i.TryGetAccount(out account, out password));
        Assert.Equal("player02", account);
        Assert.Equal("secret22", password);
    }
}
