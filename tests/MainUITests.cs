using System;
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
}
