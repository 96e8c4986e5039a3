using System;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 19, items 4-6 and its fixes: the tasks, robots and pet storage screens opened as their
/// buttons open them, the head upload that fails, and the advert the handshake turns on.
/// </summary>
[Collection("Engine")]
public class TaskRobotStorageTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        // TaskMgr outlives a test: no progress or count of this one is left for the next.
        TaskMgr.i.taskRecord.dataList.ForEach(d => d.nTaskProgress = 0);
        TaskMgr.i.actionCountDict.Clear();
        BaseData.showAD = 0;
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    /// <summary>
    /// The shown rows of a list.
    /// </summary>
    private static T[] Rows<T>(YxUIWrapContent list) where T : YxWrapItemAttr
    {
        return list.mChildren.Where(row => row.gameObject.activeSelf).Cast<T>().ToArray();
    }

    [Fact]
    public void TasksShowProgressAndRewardsAndTheNextTaskOnceTheOneBeforeIsDone()
    {
        TestHelpers.EnterGame(server);
        // From no progress (TaskMgr outlives the tests before).
        TaskMgr.i.taskRecord.dataList.ForEach(d => d.nTaskProgress = 0);
        MainUI.i.SendMessage("OnClickTask");
        Engine.Step(0.05f);
        TaskUI ui = UIParent.GetUI<TaskUI>();
        TaskWrapItem[] rows = Rows<TaskWrapItem>(ui.wrapContent);
        // Task 3 (level 5) waits for task 1, the task before it.
        Assert.Equal(new[] { "喂食", "喝水" }, rows.Select(r => r.lbName.text));
        Assert.Equal("0/1", rows[0].lbProgress.text);
        Assert.Equal("金币x100 经验x10", rows[0].lbReward.text);
        Assert.Equal("食物盘x1 金币x50", rows[1].lbReward.text);

        // A meal eaten (as BasePetScript counts it): task 1 is done, and task 3 comes.
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_MEAL, 1);
        ui.OnClickClose();
        Engine.Step(0.05f);
        MainUI.i.SendMessage("OnClickTask");
        Engine.Step(0.05f);
        rows = Rows<TaskWrapItem>(UIParent.GetUI<TaskUI>().wrapContent);
        Assert.Equal("1/1", rows[0].lbProgress.text);
        Assert.Equal("逛市场", rows[2].lbName.text);
        Assert.False(TaskMgr.i.IsHaveNewTask);
    }

    [Fact]
    public void RobotsShowTheirStateAndTimeLeft()
    {
        TestHelpers.EnterGame(server);
        // The guard robot works for a day and an hour (the stand-in's user record); no care robot.
        MainUI.i.SendMessage("OnClickShouHuJiQiRen");
        RobotUI ui = UIParent.GetUI<RobotUI>();
        Assert.Equal("守护机器人", ui.lbTitle.text);
        Assert.Equal("阻止陌生人", ui.lbState.text);
        Assert.StartsWith("剩余1天0小时", ui.lbTime.text);
        MainUI.i.SendMessage("OnClickWeiYangJiQiRen");
        Assert.Equal("喂养机器人", ui.lbTitle.text);
        Assert.Equal("未工作", ui.lbState.text);
        Assert.Equal("", ui.lbTime.text);
    }

    [Fact]
    public void StorageFromTheProfileListsThePetsAndReturnsToIt()
    {
        TestHelpers.EnterGame(server);
        MainUI.i.userUI.OnClickHead();
        Engine.Step(0.05f);
        UIParent.GetUI<SelfInfoUI>().OnclickStorage();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<SelfInfoUI>());
        StorageUI ui = UIParent.GetUI<StorageUI>();
        StorageWrapItem[] rows = Rows<StorageWrapItem>(ui.wrapContent);
        Assert.Equal(new[] { "花花", "豆豆" }, rows.Select(r => r.lbName.text).OrderBy(n => n));
        Assert.All(rows, r => Assert.Equal("携带", r.lbStore.text));
        Assert.Equal("2/3", ui.lbNum.text);
        ui.OnClickClose();
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<StorageUI>());
        Assert.NotNull(UIParent.GetUI<SelfInfoUI>());
    }

    [Fact]
    public void OnlyASuccessfulHeadUploadRaisesTheHeadVersion()
    {
        TestHelpers.EnterGame(server);
        UserData me = UserMgr.i.MyUserData;
        int ver = me.m_nHeadImgVer;
        MainUI.i.userUI.OnClickHead();
        Engine.Step(0.05f);
        Directory.CreateDirectory(YxPlat.rwPath);
        // A picture that can't be read, then one that can: only the second raises the version.
        foreach (string name in new[] { "missing.jpg", "head.jpg" })
        {
            UIParent.GetUI<SelfInfoUI>().OnClickModifyHead();
            if (name == "head.jpg")
            {
                File.WriteAllBytes(YxPlat.rwPath + name, new byte[] { 1, 2, 3 });
            }
            GameObject.Find("Global").SendMessage("NativeCallBack", "{\"method\":\"getPhoto\",\"param\":\"" + YxPlat.rwPath + name + "\"}");
            TestHelpers.RunUntil(() => me.m_nHeadImgVer > ver, 2);
            Assert.Equal(name == "head.jpg" ? ver + 1 : ver, me.m_nHeadImgVer);
        }
    }

    [Fact]
    public void TheHandshakeTurnsTheAdvertOn()
    {
        TestHelpers.EnterGame(server);
        Assert.True(BaseData.IsShowAD);
        Assert.Equal("http://127.0.0.1:18080/ad", BaseData.adDwonURL);
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<ADUI>() != null, 5));
    }
}
