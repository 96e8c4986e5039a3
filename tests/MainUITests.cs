using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 6, job 5: the main screen shows the player from UserMgr, its buttons open their screens
/// and the online package counts down on its plat code.
/// </summary>
[Collection("Engine")]
public class MainUITests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    [Fact]
    public void MainScreenShowsThePlayerAndCountsTheOnlinePackageDown()
    {
        TestHelpers.EnterGame(server);

        MainUI main = MainUI.i;
        Assert.True(main.gameObject.activeInHierarchy);
        Assert.Equal("Lucky", main.userUI.lblName.text);
        Assert.Equal("5", main.userUI.lblLv.text);
        Assert.Equal("1200", main.userUI.lblGold.text);
        Assert.Equal("30", main.userUI.lblBone.text);
        Assert.Equal("15", main.userUI.lblBindBone.text);
        Assert.False(main.mBtnBinAccount.activeSelf);
        // No buff or care robot is on, the guard robot is (the stand-in's user record): the robots
        // show their sprites, the wedding slot is hidden.
        Assert.Equal("31_1", main.mBtnWeiyang.GetComponent<UIButton>().normalSprite);
        Assert.Equal("30", main.mBtnShouhu.GetComponent<UIButton>().normalSprite);
        Assert.False(main.mBtnHunli.transform.parent.gameObject.activeSelf);
        // Entering the game showed the gift package and the online package the player has.
        Assert.True(main.btnPackage.activeSelf);
        Assert.True(main.btnOnlinePackage.activeSelf);

        // A button opens the screen it names.
        main.SendMessage("OnClickTask");
        Assert.NotNull(UIParent.GetUI<TaskUI>());

        // On plat 2301 the online package counts down each second, then can be claimed.
        YxCfgMgr.i.yxCfgData.strPlatCode = "2301";
        UserMgr.i.MyUserData.onlineLeftSenconds = 3;
        Engine.Run(2.5f);
        Assert.Equal("1秒", main.lblOnlinePackageTimeLeft.text);
        Engine.Run(1.5f);
        Assert.Equal("0秒", main.lblOnlinePackageTimeLeft.text);
        Assert.Equal("time02", main.spOnlinePackage.spriteName);

        main.OnClickOnLinePackageBtn();
        Assert.Equal(1, UserMgr.i.MyUserData.onlinePackageId);
        Assert.Equal(UserData.NEED_TIME_ARR[1], UserMgr.i.MyUserData.onlineLeftSenconds);
        Assert.Equal("time01", main.spOnlinePackage.spriteName);
        Assert.True(TestHelpers.RunUntil(() => main.userUI.lblGold.text == "1300", 10));
        Assert.Equal("20", main.userUI.lblBindBone.text);
        Engine.Step(0.05f);
        Assert.Equal(string.Format(LocalLang.GET_SOME_ITEM, 100, LocalLang.GOLD), TipMgr.i.curTip.content);
    }

    [Fact]
    public void TheDoubleExperienceAndTheRobotsGoOffWhenTheirTimeIsUp()
    {
        TestHelpers.StartGlobal(server);
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        TestHelpers.PointAt(server);
        UserData earlier = UserMgr.i.MyUserData;
        LoginUI login = UIParent.GetUI<LoginUI>();
        login.OnClickBtnExist();
        login.inputAccount.value = "u10001";
        login.inputPWD.value = "p10001";
        login.OnClickBtnLogin();
        // The user record has come before the main screen starts: the double experience and both
        // robots are on for a minute more.
        Assert.True(TestHelpers.RunUntil(() => UserMgr.i.MyUserData != earlier, 15));
        UserData me = UserMgr.i.MyUserData;
        me.doubleExpEndTime = me.careRobotEndTime = me.guardRobotEndTime = BaseData.nowServerDateTime.AddSeconds(60);
        Assert.True(TestHelpers.RunUntil(() => MainUI.i != null && GameBridge.yxClient.IsEnterGame, 15));
        MainUI main = MainUI.i;
        UIButton care = main.mBtnWeiyang.GetComponent<UIButton>();
        UIButton guard = main.mBtnShouhu.GetComponent<UIButton>();
        Assert.True(main.mBtnDoubleExp.activeSelf);
        Assert.Equal("31", care.normalSprite);
        Assert.Equal("30", guard.normalSprite);
        Engine.Run(61f);
        Assert.False(main.mBtnDoubleExp.activeSelf);
        Assert.Equal("31_1", care.normalSprite);
        Assert.Equal("30_1", guard.normalSprite);

        // The robots bought again (their refresh): on, and off once the new time is up.
        me.careRobotEndTime = me.guardRobotEndTime = BaseData.nowServerDateTime.AddSeconds(2);
        main.FreshRobotUI();
        Assert.Equal("31", care.normalSprite);
        Assert.Equal("30", guard.normalSprite);
        Engine.Run(2.5f);
        Assert.Equal("31_1", care.normalSprite);
        Assert.Equal("30_1", guard.normalSprite);
    }
}
