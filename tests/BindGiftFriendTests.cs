/*
 * Drives the account binding, gift and friends list screens through their click handlers, each
 * after TestHelpers.EnterGame against a GameServer. A test clicks, steps the engine so the opened
 * screen can be found with UIParent.GetUI, then polls with RunUntil for the asynchronous answer.
 * Dispose puts back the shared static state (the current tip, the account switch flag, the engine)
 * before stopping the server, so later tests in the "Engine" collection start clean.
 */
using System;
using System.Linq;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 19: the account binding, the gift and the friends list screens, each opened as its caller
/// opens it after entering the game against the stand-in server.
/// </summary>
[Collection("Engine")]
public class BindGiftFriendTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server.
    /// </summary>
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        TipMgr.i.curTip = null;
        LoadUI.isSwitchAccount = false;
        Engine.Reset();
        server.Stop();
    }

    [Fact]
    public void BindingChecksTheNameKeepsTheAccountAndRunsTheSettingsCallback()
    {
        TestHelpers.EnterGame(server);
        MainUI.i.OnClickBind();
        // One short step lets the opened screen appear before it is looked up.
        Engine.Step(0.05f);
        BindAccountUI ui = UIParent.GetUI<BindAccountUI>();
        // A new name starts with a letter.
        ui.inputAccount.value = "9player";
        ui.inputPWD.value = "secret22";
        ui.OnClickBind();
        // A name starting with a digit is refused with the LIMIT_ACCOUNT tip.
        Assert.True(TestHelpers.AnswerTip(LocalLang.LIMIT_ACCOUNT));
        ui.inputAccount.value = "player09";
        ui.inputEmail.value = "me@example.com";
        ui.OnClickBind();
        // The screen closing is the sign the bind was answered; only then is the kept account
        // read.
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<BindAccountUI>() == null, 10));
        string account, pwd;
        LoadMgr.i.TryGetAccount(out account, out pwd);
        Assert.Equal("player09", account);

        // The settings' account switch with no account kept: bound, its callback returns to login.
        LoadMgr.i.ClearAccount();
        MainUI.i.OnClickSetting();
        Engine.Step(0.05f);
        UIParent.GetUI<SettingUI>().OnClickOk(null);
        ui = UIParent.GetUI<BindAccountUI>();
        ui.inputAccount.value = "player10";
        ui.inputPWD.value = "secret22";
        ui.OnClickBind();
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        Assert.Null(UIParent.GetUI<BindAccountUI>());
    }

    [Fact]
    public void AGiftOfCfgGiftIsChosenAndSentFromARankingRow()
    {
        TestHelpers.EnterGame(server);
        UIParent.GetUI<MenuUI>().OnClickPhb();
        PhbUI phb = UIParent.GetUI<PhbUI>();
        Engine.Step(0.05f);
        phb.btnTabs[0].GetComponent<UIToggle>().value = true;
        // The rank label filling means the ranking answer arrived and the rows hold data.
        Assert.True(TestHelpers.RunUntil(() => phb.myBank.text != string.Empty, 5));
        ((PhbItem)phb.wrapContent.mChildren[0]).OnClickSendGift();
        Engine.Step(0.05f);
        GiftUI ui = UIParent.GetUI<GiftUI>();
        GiftItem[] rows = ui.giftWrap.mChildren.Cast<GiftItem>().ToArray();
        Assert.Equal(new[] { "食物盘", "逍遥丸", "小红帽", "背包扩展卡" }, rows.Select(r => r.lbName.text));
        // The second gift shows a count of 2; sending it below leaves 1 in the bag.
        Assert.Equal("2", rows[1].lbNum.text);

        // No gift chosen: refused.
        ui.OnClickSend();
        Assert.True(TestHelpers.AnswerTip(LocalLang.CHOOSE_GIFT));

        rows[1].OnClickItem();
        ui.iptWords.value = "送你";
        ui.OnClickSend();
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<GiftUI>() == null, 10));
        Assert.Equal(1, BagMgr.i.GetDataByItemId("20800001").num);
    }

    [Fact]
    public void TheFriendsListShowsFriendsAndPlayersNearbyAndVisitsFromARow()
    {
        TestHelpers.EnterGame(server);
        House.GoTo(Location.Street);
        StreetUI street = UIParent.GetUI<StreetUI>();
        street.OpenFrdUI();
        FrdListUI ui = UIParent.GetUI<FrdListUI>();
        Engine.Step(0.05f);
        FrdItem[] rows = ui.frdWrap.mChildren.Cast<FrdItem>().ToArray();
        // Rows are pooled, so hidden ones are left out.
        Assert.Equal(new[] { "Momo", "Amy" }, rows.Where(r => r.gameObject.activeSelf).Select(r => r.lbName.text));
        Assert.Equal("LV8", rows[0].lbLv.text);

        ui.mBtnTab[1].GetComponent<UIToggle>().value = true;
        // The tab switch reuses the same row objects: row 0 now shows the nearby player and the
        // second row is hidden.
        Assert.True(TestHelpers.RunUntil(() => rows[0].lbName.text == "Beibei", 5));
        Assert.False(rows[1].gameObject.activeSelf);

        // Back on the friends tab, row 0 is Momo again, user 10002.
        ui.mBtnTab[0].GetComponent<UIToggle>().value = true;
        rows[0].OnClickVisit();
        Assert.True(TestHelpers.RunUntil(() => UserMgr.i.curVisitUserId == 10002, 5));
        Engine.Step(0.05f);
        // Visiting closes the list.
        Assert.Null(UIParent.GetUI<FrdListUI>());

        // Opened and closed again: the friends are kept in the friend file each time.
        street.OpenFrdUI();
        UIParent.GetUI<FrdListUI>().OnClickClose();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<FrdListUI>());
    }
}
