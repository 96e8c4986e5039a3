using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 5, job 2: the one-second server clock and the one-minute ping with its daily reset and
/// its online time reminders.
/// </summary>
[Collection("Engine")]
public class ClockTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private readonly List<string> handledPings = new List<string>();

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        server.Stop();
    }

    // AbstractBaseAction logs each reply it handles; the ping's are those of PingPongAction.
    private void OnLog(string message, string stackTrace, LogType type)
    {
        if (message.StartsWith("[PingPongAction.DoSuccess]"))
        {
            lock (handledPings)
            {
                handledPings.Add(message);
            }
        }
    }

    private int HandledPings
    {
        get
        {
            lock (handledPings)
            {
                return handledPings.Count;
            }
        }
    }

    [Fact]
    public void ServerClockTicksAndMinutePingRunsTheDailyReset()
    {
        TestHelpers.StartGlobal(server);
        Application.logMessageReceived += OnLog;

        // The server clock gains a second each second.
        DateTime start = BaseData.nowServerDateTime;
        Engine.Run(10.5f);
        Assert.Equal(10, (BaseData.nowServerDateTime - start).TotalSeconds, 3);

        // The first minute tick (at 1 s) came before the game was entered: no ping went out.
        TestHelpers.RunUntil(() => HandledPings > 0, 1f);
        Assert.Equal(0, HandledPings);

        // Enter the game with a user whose daily values are used up, last checked a month ago.
        TestHelpers.PointAt(server);
        UserMgr.i.ParseUserData(new Hashtable { { "user_id", 7 }, { "power", 10 }, { "stroke_coins", 0 } }, true);
        UserData user = UserMgr.i.MyUserData;
        user.nIsOpenedVipPackage = 1;
        user.loginAwardsTimes = 2;
        user.QuestionMarkCnt = 3;
        user.TreasureCaseCnt = 4;
        user.monthLoginDaysReward = "1_2";
        BaseData.preChkDayServerDateTime = BaseData.nowServerDateTime.AddDays(-31);
        GameBridge.yxClient.IsEnterGame = true;

        // Ticks 2 to 4 (61 s, 121 s, 181 s) each send the ping; the daily values wait for the
        // fifth tick.
        Engine.Run(181.5f - Time.time);
        TestHelpers.RunUntil(() => HandledPings >= 3, 5f);
        Assert.Equal(3, HandledPings);
        Assert.Equal(0, user.StrokeCoins);
        Assert.Equal(10, user.Power);

        // The fifth tick (241 s) restores a point of power and, the day having changed, resets the
        // daily values, the monthly one too, and moves the day checkpoint to now.
        Engine.Run(241.5f - Time.time);
        TestHelpers.RunUntil(() => HandledPings >= 4, 5f);
        Assert.Equal(4, HandledPings);
        Assert.Equal(11, user.Power);
        Assert.Equal(400, user.StrokeCoins);
        Assert.Equal(0, user.nIsOpenedVipPackage);
        Assert.Equal(0, user.loginAwardsTimes);
        Assert.Equal(0, user.QuestionMarkCnt);
        Assert.Equal(0, user.TreasureCaseCnt);
        Assert.Equal(string.Empty, user.monthLoginDaysReward);
        Assert.Equal(BaseData.nowServerDateTime.Date, BaseData.preChkDayServerDateTime.Date);
    }

    [Fact]
    public void OnlineTimeRemindersSayTheirHoursAndABreakCountsOnlyOffline()
    {
        TestHelpers.StartGlobal(server);
        int userId = UserMgr.i.MyUserId;
        UserMgr.i.MyUserId = 8;
        GameBridge.yxClient.IsEnterGame = true;
        GlobalParameters.cmFlag = true;
        DateTime now = DateTime.Today.AddHours(10);
        BaseData.nowServerDateTime = now;
        try
        {
            // Online since 61 minutes: the one-hour reminder.
            UnityTools.SetPlayerPrefsStr(CallFunctions.cmStartTime + 8, CommonUtils.GetFormatDate(now, "yyyy-MM-dd HH:mm:ss"));
            UnityTools.SetPlayerPrefsStr(CallFunctions.cmLastTime + 8, CommonUtils.GetFormatDate(now.AddMinutes(-61), "yyyy-MM-dd HH:mm:ss"));
            CallFunctions.CmCheck();
            Assert.Equal(61f, CallFunctions.GetOnlineTime(), 1);
            Assert.True(TestHelpers.AnswerTip(LocalLang.ONLINE_MORE_1_HOUR));

            // A break of 100 minutes, counted offline when the game comes back, adds nothing online.
            BaseData.nowServerDateTime = now.AddMinutes(100);
            CallFunctions.CalcOfflineTime();
            CallFunctions.CmCheck();
            Assert.Equal(61f, CallFunctions.GetOnlineTime(), 1);

            // 250 minutes more online: the five-hour reminder.
            UnityTools.SetPlayerPrefsStr(CallFunctions.cmLastTime + 8, CommonUtils.GetFormatDate(now.AddMinutes(-150), "yyyy-MM-dd HH:mm:ss"));
            CallFunctions.CmCheck();
            Assert.True(TestHelpers.AnswerTip(LocalLang.ONLINE_MORE_5_HOUR));
        }
        finally
        {
            GlobalParameters.cmFlag = false;
            UserMgr.i.MyUserId = userId;
            BaseData.nowServerDateTime = DateTime.Now;
        }
    }
}
