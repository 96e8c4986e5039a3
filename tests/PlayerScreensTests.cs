/*
 * Drives the player's own screens after entering the game and checks both their widgets and the
 * server replies the client's actions handled. A log listener, attached in the constructor, turns
 * each action's success log into a "msg/cmd" string; Handled and HandledCount search that list
 * under the same lock that guards the adds. Tests advance Engine frames, often through
 * TestHelpers.RunUntil, until a reply shows up in data or widgets. Dispose detaches the listener,
 * resets the engine, restores the statics the tests change (including the music and sound switches
 * captured at construction) and stops the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 7: the player's own screens, each driven after entering the game against the stand-in
/// server (profile, settings, level-up, VIP, ranking, messages, the ad / introduction / text area).
/// </summary>
[Collection("Engine")]
public class PlayerScreensTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own server, and Dispose
    /// stops it.
    /// </summary>
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    /// <summary>
    /// The replies the actions handled, as "msg/cmd" (AbstractBaseAction logs each one).
    /// </summary>
    private readonly List<string> handled = new List<string>();

    /// <summary>
    /// These are read when the instance is built, before any test flips them, so Dispose can put
    /// the audio switches back. The settings test toggles both.
    /// </summary>
    private readonly bool music = AudioFactory.m_bMusicPlay;
    private readonly bool sound = AudioFactory.m_bSoundPlay;

    public PlayerScreensTests()
    {
        // Subscribing in the constructor lets the list also collect the replies handled during
        // TestHelpers.EnterGame, not only those that follow it.
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        // The statics the tests change, as the start left them.
        LoadUI.isSwitchAccount = false;
        // Only the ad test sets this to 1, and it clears it again right after entering. Resetting
        // here also covers a run that stops before that line.
        BaseData.showAD = 0;
        TestHelpers.ForgetSoundPlayers();
        AudioFactory.m_bMusicPlay = music;
        AudioFactory.m_bSoundPlay = sound;
        server.Stop();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        // "[UserAction.DoSuccess] msg : user, cmd : 7"
        if (message.StartsWith("[") && message.Contains(".DoSuccess] msg : "))
        {
            // Example: "[UserAction.DoSuccess] msg : user, cmd : 7". Adding 6 skips the "msg : "
            // marker and leaves "user, cmd : 7". Splitting on ", cmd : " gives "user" and "7",
            // which are stored as "user/7".
            string rest = message.Substring(message.IndexOf("msg : ") + 6);
            string[] parts = rest.Split(new[] { ", cmd : " }, StringSplitOptions.None);
            // The add happens under the same lock that Handled and HandledCount take, so a read
            // never overlaps a write.
            lock (handled)
            {
                handled.Add(parts[0] + "/" + parts[1]);
            }
        }
    }

    private bool Handled(string msgCmd)
    {
        lock (handled)
        {
            return handled.Contains(msgCmd);
        }
    }

    private int HandledCount(string msgCmd)
    {
        lock (handled)
        {
            // Unlike Handled, this counts repeats, because the same msg/cmd pair can come back
            // more than once in one test.
            return handled.Count(h => h == msgCmd);
        }
    }

    /// <summary>
    /// Runs frames until the tip with that content is the one shown; other tips are passed over.
    /// </summary>
    private static TipParam WaitTip(string content)
    {
        TipParam tip = null;
        TestHelpers.RunUntil(() =>
        {
            if (TipMgr.i.curTip != null && TipMgr.i.curTip.content == content)
            {
                tip = TipMgr.i.curTip;
                return true;
            }
            // Clearing a tip that isn't wanted lets the tip manager show its next one on a later
            // frame. If the wanted text never appears within the limit of 3 given to RunUntil, the
            // method returns null.
            TipMgr.i.curTip = null;
            return false;
        }, 3);
        return tip;
    }

    [Fact]
    public void ProfileEditsAreCheckedSavedAndShown()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.EnterGame(server);
        UserData me = UserMgr.i.MyUserData;
        MainUI.i.userUI.OnClickHead();
        Engine.Step(0.05f);
        SelfInfoUI ui = UIParent.GetUI<SelfInfoUI>();
        Assert.NotNull(ui);
        Assert.Equal("Lucky", ui.nickName.lbValue.text);
        Assert.Equal("每天都要开开心心", ui.sign.lbValue.text);
        Assert.Equal("100001", ui.doorNum.text);

        // An emptied nickname is refused: no request goes out.
        ui.Modify();
        ui.nickName.input.value = "";
        ui.OnSave();
        // The expected text is formatted from the same LocalLang strings the screen uses, so the
        // check follows the localized wording.
        Assert.NotNull(WaitTip(string.Format(LocalLang.IS_NULL, LocalLang.NICK_NAME)));
        // So is a value longer than 12 characters.
        ui.nickName.input.value = "Lucky the Brave Dog";
        ui.OnSave();
        // This name has 19 characters, more than the 12 allowed, so it is refused the same way as
        // the empty one.
        Assert.NotNull(WaitTip(string.Format(LocalLang.INPUT_CANT_MORE_THAN, "12")));

        // Leaving with unsaved changes asks first.
        ui.nickName.input.value = "Bobo";
        ui.sign.input.value = "今天去公园";
        ui.birthday.input.value = "2013-06-01";
        ui.address.input.value = "星星路2号";
        ui.sexChange.toggleFemale.value = true;
        // Close does not close the screen while there are edits. It asks SAVE_INFO_CONFIRM first,
        // and that OK leads to a second SAVE_SET confirmation before the request is sent.
        ui.Close();
        TipParam ask = WaitTip(LocalLang.SAVE_INFO_CONFIRM);
        Assert.NotNull(ask);

        // Saving: confirm, the user request (cmd 7) goes out and comes back.
        TipMgr.i.OnClickOK();
        TipParam confirm = WaitTip(LocalLang.SAVE_SET);
        Assert.NotNull(confirm);
        TipMgr.i.OnClickOK();
        // The reply arrives on later frames, so the test waits on the user data. The handled log
        // then confirms that the action processed cmd 7.
        Assert.True(TestHelpers.RunUntil(() => me.m_NickName == "Bobo", 5));
        Assert.True(Handled("user/7"));
        Assert.Equal("今天去公园", me.m_nSign);
        Assert.Equal("2013-06-01", me.m_Birthday);
        Assert.Equal("星星路2号", me.m_nAddress);
        // 2 is the value this test expects after the female toggle above, and the label shows
        // LocalLang.FEMALE.
        Assert.Equal(2, me.m_nGender);
        Assert.Equal("Bobo", ui.nickName.lbValue.text);
        Assert.Equal(LocalLang.FEMALE, ui.sexChange.lbSex.text);
        Assert.Equal("Bobo", MainUI.i.userUI.lblName.text);
        // After a successful save nothing is pending, so closing now would not ask again.
        Assert.False(ui.HasModify());
    }

    [Fact]
    public void SettingsSwitchSoundOpenScreensAndSwitchAccount()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.EnterGame(server);
        MainUI.i.OnClickSetting();
        Engine.Step(0.05f);
        SettingUI ui = UIParent.GetUI<SettingUI>();
        Assert.NotNull(ui);
        // Reads the current switch so the checks hold whichever state the test starts in. This
        // local hides the field of the same name.
        bool music = AudioFactory.m_bMusicPlay;

        ui.OnClickMusicBtn();
        Assert.Equal(!music, AudioFactory.m_bMusicPlay);
        // PlayerPrefs stores the new state as 1 or 0. If music was on, the click turns it off,
        // stores 0 and shows "forbiddenMusic".
        Assert.Equal(music ? 0 : 1, PlayerPrefs.GetInt("IsPlaySound"));
        Assert.Equal(music ? "forbiddenMusic" : "Music", ui.musicSprite.spriteName);
        ui.OnClickEffectBtn();
        // One click must leave effects off, so the test expects them to be on when it starts.
        Assert.False(AudioFactory.m_bSoundPlay);
        Assert.Equal(0, PlayerPrefs.GetInt("IsPlayEffect"));

        ui.OnClickChgEmail();
        Assert.NotNull(UIParent.GetUI<ChgEmailUI>());
        List<string> opened = new List<string>();
        // Opened URLs are captured from log lines with this prefix, in order: the about page
        // first, then the FAQ once the help tip is answered.
        Application.LogCallback onUrl = (message, trace, type) =>
        {
            if (message.StartsWith("Application.OpenURL: "))
                opened.Add(message.Substring("Application.OpenURL: ".Length));
        };
        Application.logMessageReceived += onUrl;
        ui.OnClickAboutUs();
        // SendMessage calls OnClickHelp by name on the main screen's components.
        MainUI.i.SendMessage("OnClickHelp");
        Assert.True(TestHelpers.AnswerTip(LocalLang.OPEN_HELP));
        Application.logMessageReceived -= onUrl;
        Assert.Equal(new[] { YxCfgMgr.i.yxCfgData.aboutURL, YxCfgMgr.i.yxCfgData.faqURL }, opened);

        // Switching account: with the account saved by the login it is cleared, the game starts
        // again through the "Preload" level (Global.GC) and the login screen opens.
        ui.OnClickSwitchAccount();
        // AnswerTip confirms the cancel-user tip. The switch then reloads through "Preload", so
        // the login screen can take several frames to appear.
        Assert.True(TestHelpers.AnswerTip(LocalLang.CANCEL_CURRENT_USER));
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        Assert.Equal("Preload", Application.loadedLevelName);
        Assert.Null(UIParent.GetUI<MainUI>());
        string account, pwd;
        LoadMgr.i.TryGetAccount(out account, out pwd);
        Assert.True(string.IsNullOrEmpty(account));
        Assert.True(LoadUI.isSwitchAccount);

        // With no account saved, the switch asks to bind one first.
        SettingUI.OpenUI();
        Engine.Step(0.05f);
        UIParent.GetUI<SettingUI>().OnClickOk(null);
        Assert.NotNull(UIParent.GetUI<BindAccountUI>());
    }

    [Fact]
    public void LevelUpNoticeShowsTheLevelThenItsPrize()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.EnterGame(server);
        StdItem prize = new StdItem();
        prize.sId = "60500001";
        prize.name = "骨头";
        prize.iconId = "60500001";

        // Both calls go to one window. The no-prize notice with its level text shows first, and
        // the prize (count 5) waits for the first confirm.
        UserUpgradeUI.OpenUIStdItem(E_UPGRADE_UI_TYPE.E_UPGRADE_NO_PRIZE, null, "恭喜升到6级");
        UserUpgradeUI.OpenUIStdItem(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, prize, "", 5);
        Engine.Step(0.05f);
        UserUpgradeUI ui = UIParent.GetUI<UserUpgradeUI>();
        Assert.True(ui.normalPanel.activeSelf);
        Assert.False(ui.prizePanel.activeSelf);
        Assert.Equal(LocalLang.UPGRADE, ui.normal_Title.text);
        Assert.Equal("恭喜升到6级", ui.normal_CongratulateContent.text);

        // Confirming shows the queued prize in the same window.
        ui.OnConfirmBtnClick();
        Assert.True(ui.prizePanel.activeSelf);
        Assert.Equal(LocalLang.CONGRATULATION, ui.prize_Title.text);
        // The prize text is the success prefix, then the item name, "x" and the count: here the
        // name joined with "x5".
        Assert.Equal(LocalLang.MiniGames.FANFANLE_TIPS_SUCC + "骨头x5", ui.prize_CongratulateContent.text);
        Assert.NotNull(ui.prizeIcon.mainTexture);

        // With nothing left queued, this confirm closes the window.
        ui.OnConfirmBtnClick();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<UserUpgradeUI>());
    }

    [Fact]
    public void VipListsTheLevelsOfCfgVip()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.EnterGame(server);
        MainUI.i.OnClickVip();
        VipUI ui = UIParent.GetUI<VipUI>();
        Engine.Step(0.05f);
        // The wrap content reuses its child rows, so the first child shows whichever record is
        // first in the list.
        VipNormalUIItemAttr row = (VipNormalUIItemAttr)ui.wrapContent.mChildren[0];

        List<VipItem> items = ui.wrapContent.ItemList.Cast<VipUIWrapItemData>().Select(d => d.item).ToList();
        // Three VIP levels, numbered 1 to 3, each with privilege text; the first row's sprite name
        // comes from its level.
        Assert.Equal(new[] { 1, 2, 3 }, items.Select(item => item.nLv));
        Assert.All(items, item => Assert.False(string.IsNullOrEmpty(item.strPrivilege)));
        Assert.Equal("vip1", row.currentLvSprite.spriteName);
        Assert.Equal(items[0].strPrivilege, row.privilegeLabel.text);
        Assert.Equal(LocalLang.VIP.VIP_PRIVILEGE, ui.lbTitle.text);
    }

    [Fact]
    public void RankingListsRowsAsksForMoreVisitsAndSendsAGift()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.EnterGame(server);
        MenuUI menu = UIParent.GetUI<MenuUI>();
        menu.OnClickPhb();
        PhbUI ui = UIParent.GetUI<PhbUI>();
        Engine.Step(0.05f);
        PhbItem row = (PhbItem)ui.wrapContent.mChildren[0];

        // Level ranking (type 1).
        ui.btnTabs[0].GetComponent<UIToggle>().value = true;
        // Toggling the tab sends the ranking request. myBank is filled only once the reply is
        // parsed, so any text there marks its arrival.
        Assert.True(TestHelpers.RunUntil(() => ui.myBank.text != string.Empty, 5));
        PhbRecord record = PhbMgr.i.GetRecord(1);
        Assert.Equal(new[] { "Momo", "Nana", "Lucky" }, record.datas.Select(d => d.nickName));
        Assert.Equal(string.Format(LocalLang.MY_RANK, "3"), ui.myBank.text);
        // The row's columns are rank, door number, nickname and the value under titles[3], which
        // reads "LV" for the level ranking.
        Assert.Equal(new[] { "1", "100002", "Momo", "12" }, row.labs.Select(l => l.text));
        Assert.Equal("LV", ui.titles[3].text);

        // Asking for more appends the next rows.
        ui.SendMessage("RequestMore");
        // RequestMore appends the next page, taking the record from 3 rows to 6, and the last
        // row's rank is 6.
        Assert.True(TestHelpers.RunUntil(() => record.datas.Count == 6, 5));
        Assert.Equal(6, record.datas[5].rank);

        // A row's player is visited.
        ui.wrapContent.ResetPostion();
        row.OnClickVisit();
        // The visit loads user 10002's data and closes the ranking screen.
        Assert.True(TestHelpers.RunUntil(() => UserMgr.i.curVisitUserId == 10002, 5));
        Assert.Equal("Momo", UserMgr.i.VisitData.m_NickName);
        Assert.Null(UIParent.GetUI<PhbUI>());

        // A gift is sent from a row: the gift screen opens for its player.
        menu.OnClickPhb();
        ui = UIParent.GetUI<PhbUI>();
        Engine.Step(0.05f);
        row = (PhbItem)ui.wrapContent.mChildren[0];
        // The second tab is another ranking. Its first row's fourth column holds 9000 instead of a
        // level.
        ui.btnTabs[1].GetComponent<UIToggle>().value = true;
        Assert.True(TestHelpers.RunUntil(() => ui.myBank.text != string.Empty, 5));
        Assert.Equal("9000", row.labs[3].text);
        row.OnClickSendGift();
        Engine.Step(0.05f);
        GiftUI gift = UIParent.GetUI<GiftUI>();
        Assert.NotNull(gift);
        Assert.Equal("Momo", gift.lbReceiver.text);
    }

    [Fact]
    public void MessagesNoticesAndNewsAreShownAndActedOn()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.EnterGame(server);
        MenuUI menu = UIParent.GetUI<MenuUI>();
        menu.OnClickNews();
        NewsAndBoradUI ui = UIParent.GetUI<NewsAndBoradUI>();
        Engine.Step(0.05f);

        // Public notices and fresh news are parsed from their replies.
        Assert.True(TestHelpers.RunUntil(() => ui.noticeWrap.ItemList.Count == 2 && ui.newsWrap.ItemList.Count == 1 && ui.boradWrap.ItemList.Count == 2, 5));
        PublicNoticeData notice = (PublicNoticeData)ui.noticeWrap.ItemList[0];
        Assert.Equal("【Momo】今晚八点公园放烟花", notice.Content);
        Assert.Equal("【Momo】领养了一只新宠物", ((PublicNoticeData)ui.newsWrap.ItemList[0]).Content);

        PublicNoticeItem noticeRow = (PublicNoticeItem)ui.noticeWrap.mChildren[0];
        Assert.Equal("【Momo】今晚八点公园放烟花", noticeRow.lbContent.text);

        // A message opens from its row with its sender and text.
        MsgBoradData msg = (MsgBoradData)ui.boradWrap.ItemList[0];
        MsgBoradItem msgRow = (MsgBoradItem)ui.boradWrap.mChildren[0];
        Assert.Equal("Kiki", msgRow.lbName.text);
        msgRow.OnClickItem();
        MsgViewDialog dialog = ui.msgViewDialog;
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal("Kiki", dialog.lbName.text);
        Assert.Equal("你的小狗好可爱！", dialog.labContent.text);
        Assert.Equal("15/04/03 10:20:30", dialog.lbTime.text);
        Assert.True(dialog.btnAddFrd.activeSelf);

        // Reply: the leave-message dialog opens addressed to the sender, and sends.
        dialog.OnReply();
        Assert.False(dialog.gameObject.activeSelf);
        // Reply fills the input with LocalLang.REPLY, the sender's name and a full-width colon.
        // The test appends its text after that.
        Assert.Equal(LocalLang.REPLY + "Kiki：", ui.iptLeaveMsg.value);
        ui.iptLeaveMsg.value += "谢谢！";
        ui.OnClickSendLeaveMsg();
        // msg_board/2 being handled means the sent message's reply came back.
        Assert.True(TestHelpers.RunUntil(() => Handled("msg_board/2"), 5));

        // Block, delete (adding the writer as a friend: ChatFrdFileTests).
        ui.OpenMsgView(msg);
        dialog.OnBlacked();
        // Blocking puts writer 10004 on the black list. The message list is then refilled, and its
        // first item is taken anew before it is deleted.
        Assert.True(TestHelpers.RunUntil(() => FrdMgr.i.ContainsBlack(10004), 5));
        Assert.True(TestHelpers.RunUntil(() => ui.boradWrap.ItemList.Count == 2, 5));
        msg = (MsgBoradData)ui.boradWrap.ItemList[0];
        ui.OpenMsgView(msg);
        dialog.OnDel();
        // The delete counts as done when msg_board/3 has been handled and the deleted message is
        // gone from the list.
        Assert.True(TestHelpers.RunUntil(() => Handled("msg_board/3") && !ui.boradWrap.ItemList.Contains(msg), 5));
    }

    [Fact]
    public void AdIntroductionAndTextAreaOpenWithTheirTextsAndClose()
    {
        TestHelpers.ForgetSoundPlayers();
        // Entering the game with the ad on (a handshake's show_ad), after three days of logins:
        // its picture is downloaded, then the screen opens.
        BaseData.showAD = 1;
        BaseData.adIMGURL = server.Url + "ad/ad.png";
        BaseData.adDwonURL = "";
        TestHelpers.EnterGame(server);
        BaseData.showAD = 0;
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<ADUI>() != null, 5));
        Engine.Step(0.05f);
        ADUI ad = UIParent.GetUI<ADUI>();
        Assert.Equal(LocalLang.AD_DETAIL, ad.lblBtnOk.text);
        Assert.NotNull(ad.picAD.mainTexture);
        // Ticking the box and closing stores the config's current version under prefs_ad_ver.
        ad.toggle.value = true;
        ad.OnClickBtnClose();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<ADUI>());
        Assert.Equal(YxCfgMgr.i.yxCfgData.strVer, PlayerPrefs.GetString("prefs_ad_ver"));

        // The introduction: its title and lines.
        IntroduceUI.OpenUI(E_INTRODUCE_TYPE.E_GAME);
        Engine.Step(0.05f);
        IntroduceUI intro = UIParent.GetUI<IntroduceUI>();
        Assert.Equal("游戏介绍", intro.label_Title.text);
        // The game introduction has a title and three paragraphs.
        Assert.Equal(3, intro.textList.paragraphs.Count);
        intro.CloseUI();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<IntroduceUI>());

        // The text area, opened on entering: the update notes; ticking "never" keeps it closed for
        // this version.
        CommonTextAreaUI area = UIParent.GetUI<CommonTextAreaUI>();
        Assert.Equal(LocalLang.UPDATE_CONTENT_TITLE, area.label_Title.text);
        Assert.Equal(LocalLang.UPDATE_CONTENT.Split('\n'), area.textList.paragraphs);
        area.OnClickCheckBox();
        area.OnClickOk();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<CommonTextAreaUI>());
        // After "never" was ticked, opening again for the same version shows nothing.
        CommonTextAreaUI.OpenUI();
        Assert.Null(UIParent.GetUI<CommonTextAreaUI>());
    }
}
