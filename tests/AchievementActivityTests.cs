using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The rows of a list that a screen's prefab holds: children of the list, each carrying a T (the
/// engine stand-in makes them as it makes any serialized field's blank).
/// </summary>
public class PrefabRows<T> : MonoBehaviour where T : Component
{
    public T[] rows;
}

/// <summary>
/// Issue 11, jobs 1 to 5: achievements, tasks, activities, the summer activity, the first-charge
/// package and the super-invite gift.
/// </summary>
[Collection("Engine")]
public class AchievementActivityTests : IDisposable
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public AchievementActivityTests()
    {
        // A data folder of its own: no account is saved there.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "achieve-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    [Fact]
    public void AchievementsListByTypeWithProgressAndAFinishedOnesRewardIsTaken()
    {
        MainUI main = EnterGame();
        // The loading screen asked for the player's achievements (achieve, cmd "1").
        Assert.Equal(10, AchievementMgr.i.GetAchieveData(101).nProgress);

        Com.Zalsafen.Game.Data.AchievementData loaded = AchievementMgr.i.GetAchieveData(101);
        Call(main, "OnClickAchievement");
        AchievementUI ui = UIParent.GetUI<AchievementUI>();
        List<AchievementUIWrapItemAttr> rows = Field<YxUIWrapContent>(ui, "itemWrap").mChildren.Cast<AchievementUIWrapItemAttr>().ToList();
        // Type 1 is listed, and its progress asked for again (achieve, cmd "1").
        Assert.True(TestHelpers.RunUntil(() => AchievementMgr.i.GetAchieveData(101) != loaded && rows[0].mData != null, 10));
        Assert.Equal("接球高手", Field<UILabel>(rows[0], "Lable_AchievementName").text);
        Assert.Equal("已完成", Field<UILabel>(rows[0], "Lable_AchievementProgress").text);
        Assert.Equal("2/5", Field<UILabel>(rows[1], "Lable_AchievementProgress").text);
        Assert.Equal(0.4f, rows[1].progressSlider.value, 2);
        Assert.False(rows[2].gameObject.activeSelf);
        Assert.Equal("已完成成就 :   2/3", ui.label_AchievementCount.text);

        // The second tab's toggle (its YxTabButton sends FreshItemList).
        ui.tabs[1].GetComponent<UIToggle>().value = true;
        Assert.Equal("爱干净", Field<UILabel>(rows[0], "Lable_AchievementName").text);
        Assert.Equal("已领取", Field<UILabel>(rows[0], "Lable_AchievementProgress").text);

        // A tap on the finished one takes its reward (achieve, cmd "3"); one not finished sends nothing.
        ui.tabs[0].GetComponent<UIToggle>().value = true;
        Call(rows[1], "OnClickItem");
        Call(rows[0], "OnClickItem");
        Assert.Equal("已领取", Field<UILabel>(rows[0], "Lable_AchievementProgress").text);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByItemIdIdx("20100001", 11) != null, 10));
        Assert.Equal(1, AchievementMgr.i.GetAchieveData(101).nStatus);
        Assert.Equal(0, AchievementMgr.i.GetAchieveData(102).nStatus);

        // Three more frisbees caught finish the second one: its notice shows.
        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_CATCH_FRISBEE, 3);
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<AchievementNoticeUI>() != null && UIParent.GetUI<AchievementNoticeUI>().label_Title.text == "飞盘达人", 5));
        Assert.Equal("恭喜你完成了成就【飞盘达人】！", UIParent.GetUI<AchievementNoticeUI>().label_Content.text);
        UIParent.GetUI<AchievementNoticeUI>().CloseUI();
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<AchievementNoticeUI>() == null, 5));
    }

    [Fact]
    public void TaskMgrReadsTheTasksWithTheirRewardsAndCountsProgressByAction()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.StartGlobal(server);
        // The configs are read once the loading screen has the root (Global.ParseXML).
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));

        TaskItem water = TaskMgr.i.GetTaskItem(2);
        Assert.Equal("喝水", water.strTaskName);
        Assert.Equal(2, water.nTargetNum);
        // "1_20100001_1,2_50": an item and gold.
        Assert.Equal("20100001", water.strRewardGoodsId);
        Assert.Equal("1", water.strRewardGoodsNum);
        Assert.Equal("60a00101", water.strRewardGoldId);
        Assert.Equal("50", water.strRewardGoldNum);
        Assert.Equal(2, water.nRewardCount);
        // "2_100,3_10": gold and experience.
        TaskItem feed = TaskMgr.i.GetTaskItem(1);
        Assert.Equal("100", feed.strRewardGoldNum);
        Assert.Equal("60f00101", feed.strRewardExpId);
        Assert.Equal("10", feed.strRewardExpNum);

        // A new player's record: each task at 0.
        TaskMgr.i.taskRecord = new TaskRecord();
        TaskMgr.i.IsHaveNewTask = false;
        TaskMgr.i.xml = UnityTools.GetResources<string>("xml/lan/zh_cn/cfg_task");
        Assert.Equal(3, TaskMgr.i.taskRecord.dataList.Count);

        // Drinking moves the water task only, up to its target, which makes a new task to look at.
        TaskMgr.i.actionCountDict.Remove(ETaskActionType.E_FEED_WATER);
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_WATER, 1);
        Assert.Equal(1, TaskMgr.i.taskRecord.GetTaskData(2).nTaskProgress);
        Assert.False(TaskMgr.i.IsHaveNewTask);
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_WATER, 1);
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_WATER, 1);
        Assert.Equal(2, TaskMgr.i.taskRecord.GetTaskData(2).nTaskProgress);
        Assert.Equal(0, TaskMgr.i.taskRecord.GetTaskData(1).nTaskProgress);
        Assert.Equal(3, TaskMgr.i.actionCountDict[ETaskActionType.E_FEED_WATER]);
        Assert.True(TaskMgr.i.IsHaveNewTask);

        // Opening the market (TradeUI's call) moves the market task.
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_MARKET_OPEN_MARKET, 1, true, string.Empty, false);
        Assert.Equal(1, TaskMgr.i.taskRecord.GetTaskData(3).nTaskProgress);

        // The activity tables pass a comment over; a summer row with no activity_id is activity 0's.
        CommonActivityMgr.xml = "<cfg_activity><!-- recharge --><activity id=\"1\" type=\"1\" val=\"100\"/></cfg_activity>";
        Assert.Equal(100, Assert.Single(CommonActivityMgr.i.GetActivityDataListByType(1)).val);
        SummerActivityMgr.xml = "<summer_activity><!-- days --><reward id=\"1\" bone=\"5\"/><reward activity_id=\"1\" id=\"2\"/></summer_activity>";
        Assert.Equal(5, SummerActivityMgr.dataDic[0][1].awardBone);
        Assert.True(SummerActivityMgr.dataDic[1].ContainsKey(2));
    }

    [Fact]
    public void ActivitiesByTabSendTheirRequestsWithTheirChecks()
    {
        EnterGame();
        ActivityUI proto = Prefab<ActivityUI>();
        foreach (ActivityRechargeItem row in Rows<ActivityRechargeItem>(proto.rechargeContent))
        {
            row.btnReceive.AddComponent<BoxCollider>();
            row.btnReceive.AddComponent<UISprite>();
        }

        // Start asks for the activities and the player's progress (activity, cmd "1").
        CommonActivityMgr.i.rechargeBones = 0;
        ActivityUI.OpenUI();
        ActivityUI ui = ActivityUI.i;
        Assert.True(TestHelpers.RunUntil(() => CommonActivityMgr.i.rechargeBones == 300, 10));

        // Recharge: 300 recharged reaches the reward at 100, not the one at 500; taking it (cmd "4").
        ui.OnBtnClick(ui.btnRecharge);
        List<ActivityRechargeItem> rewards = ui.rechargeContent.mChildren.Cast<ActivityRechargeItem>().ToList();
        Assert.Equal("活动期间已充值300骨头", ui.lblMyPayPoint.text);
        Assert.Equal("累计充值100骨头可领取", rewards[0].lblTopic.text);
        Assert.True(rewards[0].btnReceive.GetComponent<BoxCollider>().enabled);
        Assert.False(rewards[1].btnReceive.GetComponent<BoxCollider>().enabled);
        rewards[0].OnReceiveAward();
        Assert.True(rewards[0].objReceivedFlag.activeSelf);
        Assert.True(TestHelpers.RunUntil(() => Noted("领取成功"), 10));

        // Exchange: 30 points after that reply; 10 of them for the food bowl (cmd "3").
        ui.OnBtnClick(ui.btnExchange);
        Assert.Equal("30", ui.lblMyActPoint.text);
        Assert.Equal("10", ui.exchangeItems[0].lblRequiredBone.text);
        ui.exchangeItems[0].OnExchange();
        AnswerTip("确定用10活动点兑换食物盘吗？", true);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByItemIdIdx("20100001", 12) != null, 10));
        Assert.True(TestHelpers.RunUntil(() => ui.lblMyActPoint.text == "20", 5));
        CommonActivityMgr.i.actPoints = 5;
        ui.exchangeItems[1].OnExchange();
        AnswerTip("活动点不足", true);

    }

    [Fact]
    public void SummerActivityListsItsDaysAndRewardsRegistersAndReceives()
    {
        MainUI main = EnterGame();
        // The activity began a day and a half ago: today is its second day.
        DateTime start = BaseData.nowServerDateTime.AddDays(-1.5);
        BaseData.actStartTime = CommonUtils.GetFormatDate(start, "yyyy-MM-dd HH:mm:ss");

        // Its first page asks for the activities and the player's progress (activity, cmd "1").
        CommonActivityMgr.i.actPoints = 0;
        main.OnClickActivity();
        SummerActivityUI ui = SummerActivityUI.i;
        Assert.True(TestHelpers.RunUntil(() => CommonActivityMgr.i.actPoints == 20, 10));

        // Sign-in: day 1 is taken, day 2 can be, day 3 not yet; signing day 2 (cmd "11").
        ui.tabArray[1].OnTabClick();
        List<CommonActivityRegisterItem> days = ui.registerContent.mChildren.Cast<CommonActivityRegisterItem>().ToList();
        Assert.Equal("第2天", days[1].textCondition.text);
        Assert.True(days[0].textReceived.gameObject.activeSelf);
        Assert.True(days[1].btnReceive.isEnabled);
        Assert.False(days[2].btnReceive.isEnabled);
        days[1].OnClickBtn();
        Assert.True(TestHelpers.RunUntil(() => days[1].textReceived.gameObject.activeSelf, 10));
        Assert.True(Noted("签到成功"));

        // Buy: a package asking more recharge than made is refused; the hat is bought (cmd "8").
        ui.tabArray[2].OnTabClick();
        List<CommonActivityBuyItem> packages = ui.buyContent.mChildren.Cast<CommonActivityBuyItem>().ToList();
        packages[1].OnClickBtn();
        AnswerTip("活动期间充值满1000骨头才能购买", true);
        packages[0].OnClickBtn();
        AnswerTip("确定花费20骨头购买小红帽吗？", true);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByItemIdIdx("10100001", 13) != null, 10));
        Assert.Equal(10, UserMgr.i.MyUserData.moneyData.Bone);
        Assert.True(TestHelpers.RunUntil(() => Noted("购买成功"), 5));

        // Recharge: the reward at 100 is reached by 300 and received (cmd "4").
        ui.tabArray[3].OnTabClick();
        List<CommonActivityRechargeItem> rewards = ui.rechargeContent.mChildren.Cast<CommonActivityRechargeItem>().ToList();
        Assert.Equal("充值满100骨头奖励", rewards[0].textCondition.text);
        Assert.False(rewards[1].btnReceive.isEnabled);
        rewards[0].OnClickBtn();
        Assert.True(TestHelpers.RunUntil(() => rewards[0].textReceived.gameObject.activeSelf, 10));

        // The summer days of SummerActivityMgr, begun half a day ago: day 1 can be signed (cmd "5"),
        // day 2 is still a mystery.
        SummerActivityMgr.startTime = BaseData.nowServerDateTime.AddDays(-0.5);
        SummerActivityMgr.i.UpdatePanel(1);
        SummerRegistrationWrapItem day1 = SummerRow<SummerRegistrationWrapItem>(r => r.btnReceive);
        SummerRegistrationWrapItem day2 = SummerRow<SummerRegistrationWrapItem>(r => r.btnReceive);
        day1.SetData(SummerActivityMgr.dataDic[1][1], 0);
        day2.SetData(SummerActivityMgr.dataDic[1][2], 1);
        Assert.Equal("第1天", day1.lblDay.text);
        Assert.True(day1.btnReceive.GetComponent<BoxCollider>().enabled);
        Assert.True(day2.objSecret.activeSelf);
        day1.OnReceiveAward();
        Assert.True(day1.flagReceived.activeSelf);
        Assert.True(TestHelpers.RunUntil(() => SummerActivityMgr.i.HasExchangedThisId(1, 1), 10));
        Assert.NotNull(BagMgr.i.GetItemByItemIdIdx("20100001", 14));

        // Its recharge rewards: 300 recharged reaches the one at 100 (bones and a bowl), received.
        SummerActivityMgr.i.UpdatePanel(2);
        SummerActivityWrapItem reward = SummerRow<SummerActivityWrapItem>(r => r.btnReceive);
        reward.SetData(SummerActivityMgr.dataDic[2][1], 0);
        Assert.Equal("充值满100骨头奖励", reward.des.text);
        Assert.Equal("X10", reward.lblNums[0].text);
        Assert.Equal("X2", reward.lblNums[1].text);
        Assert.True(reward.btnReceive.GetComponent<BoxCollider>().enabled);
        reward.OnReceiveAward();
        Assert.True(reward.flagReceived.activeSelf);
    }

    [Fact]
    public void FirstChargePackageAndSuperInviteGiftShowTheirAwardsAndAreClaimed()
    {
        MainUI main = EnterGame();
        // The settings' first-charge button opens the awards screen, which asks for the player's
        // state of the awards (login_reward, cmd "1"): one friend invited, at level 30.
        main.OnClickSetting();
        UIParent.GetUI<SettingUI>().OnClickFirstCharge();
        LoginAwardsUI ui = LoginAwardsUI.i;
        ui.mAwardData.invitedFriendsData.Clear();
        Assert.True(TestHelpers.RunUntil(() => ui.mAwardData.invitedFriendsData.Count == 1, 10));

        // 50 bones charged: the package for any charge is open, the one for 100 is not.
        firstChargePackageItem first = ui.chargePackageItems[0];
        firstChargePackageItem luxury = ui.chargePackageItems[1];
        Assert.Equal("首充礼包", first.lblPackName.text);
        Assert.Equal("任意充值", first.lblCredit.text);
        Assert.False(first.maskObj.activeSelf);
        Assert.Equal("100骨头", luxury.lblCredit.text);
        Assert.True(luxury.maskObj.activeSelf);
        Assert.False(ui.chargePackageItems[2].gameObject.activeSelf);
        luxury.OnClickBtn();
        AnswerTip("您已累计充值50骨头，还不能领取豪华礼包，去充值吗？", false);
        // A claim whose request fails (nothing listens where it goes) can be tried again.
        int failed = 0;
        GameBridge.yxClient.AddEventListener(Com.Zalsafen.Common.Enum.YxEventType.NET_ENABLE, p => failed += ((Com.Zalsafen.Common.JSON.JSONObject)p).GetSend<string>("msg") == "login_reward" ? 1 : 0);
        TestHelpers.PointAtNothing();
        first.OnClickBtn();
        AnswerTip("您已累计充值50骨头，确定领取首充礼包吗？", true);
        Assert.True(TestHelpers.RunUntil(() => failed == 1, 5));
        TestHelpers.PointAt(server);
        first.OnClickBtn();
        AnswerTip("您已累计充值50骨头，确定领取首充礼包吗？", true);
        // Taken: the tile is masked and says so.
        Assert.True(TestHelpers.RunUntil(() => first.gotNoteObj.activeSelf, 10));
        Assert.True(first.maskObj.activeSelf);
        Assert.Equal("已领取", first.lblHaveGot.text);
        Assert.True(LoginAwardsMgr.i.data.haveGotChargeGift[1]);
        Assert.NotNull(BagMgr.i.GetItemByItemIdIdx("20800001", 16));
        Assert.True(Noted("恭喜获得食物盘 x2"));

        // The gift for one friend at level 25 can be taken, the one for three cannot.
        SuperInviteGiftSrc gift = ui.superInviteGifts[0];
        SuperInviteGiftSrc big = ui.superInviteGifts[1];
        Assert.Equal("邀请1位好友达到25级", gift.condition.text);
        Assert.Equal(Color.white, gift.icon.color);
        Assert.Equal(Color.grey, big.icon.color);
        big.OnClickSuperAward();
        AnswerTip("达到等级的好友人数还不够", true);
        TestHelpers.PointAtNothing();
        gift.OnClickSuperAward();
        Assert.True(TestHelpers.RunUntil(() => ui.mAwardData.getSuperInviteAwardsIndex == 0, 5));
        Assert.Equal(Color.white, gift.icon.color);
        TestHelpers.PointAt(server);
        gift.OnClickSuperAward();
        Assert.Equal(1, ui.mAwardData.getSuperInviteAwardsIndex);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByItemIdIdx("20800001", 17) != null, 10));
        Assert.True(TestHelpers.RunUntil(() => Noted("获得逍遥丸 x1"), 5));
    }

    /// <summary>
    /// Starts the game and logs in with an existing account as a player types it on LoginUI;
    /// returns MainUI once the loading is over.
    /// </summary>
    private MainUI EnterGame()
    {
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.StartGlobal(server);
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        TestHelpers.PointAt(server);
        LoginUI login = UIParent.GetUI<LoginUI>();
        login.OnClickBtnExist();
        login.inputAccount.value = "lucky2015";
        login.inputPWD.value = "abc123456";
        login.OnClickBtnLogin();
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoadUI>() == null && UIParent.GetUI<MainUI>() != null, 20));
        return UIParent.GetUI<MainUI>();
    }

    /// <summary>
    /// The prefab of the screen T (Resources, Prefab/UI/T) with its component: a screen opened
    /// after this is a copy of it.
    /// </summary>
    private static T Prefab<T>() where T : MonoBehaviour
    {
        GameObject prefab = Resources.Load<GameObject>(UIConst.GetUIPath(typeof(T).Name));
        return prefab.GetComponent<T>() ?? prefab.AddComponent<T>();
    }

    /// <summary>
    /// Rows carrying T under a list of a prefab.
    /// </summary>
    private static T[] Rows<T>(Component list) where T : Component
    {
        return list.gameObject.AddComponent<PrefabRows<T>>().rows;
    }

    /// <summary>
    /// A list row on its own in the scene.
    /// </summary>
    private static T Row<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// A summer row whose receive button has its collider and sprite, as in its prefab.
    /// </summary>
    private static T SummerRow<T>(Func<T, GameObject> button) where T : Component
    {
        T row = Row<T>();
        button(row).AddComponent<BoxCollider>();
        button(row).AddComponent<UISprite>();
        return row;
    }

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Members).GetValue(target);
    }

    /// <summary>
    /// What a button wired in the prefab does: calls the method by its name.
    /// </summary>
    private static void Call(object target, string method)
    {
        target.GetType().GetMethod(method, Members, null, Type.EmptyTypes, null).Invoke(target, null);
    }

    /// <summary>
    /// Runs frames until the tip box shows that text (other tips are passed over), then presses ok
    /// or cancel.
    /// </summary>
    private static void AnswerTip(string content, bool ok)
    {
        Assert.True(TestHelpers.RunUntil(() =>
        {
            if (TipMgr.i.curTip != null && TipMgr.i.curTip.content != content)
                TipMgr.i.curTip = null;
            return TipMgr.i.curTip != null;
        }, 5));
        if (ok)
            TipMgr.i.OnClickOK();
        else
            TipMgr.i.OnClickCancel();
    }

    /// <summary>
    /// The note is shown by NoticeUI or waits there.
    /// </summary>
    private static bool Noted(string text)
    {
        NoticeUI notice = UIParent.GetUI<NoticeUI>();
        if (notice == null)
            return false;
        NoticeUI.NoticeParam cur = Field<NoticeUI.NoticeParam>(notice, "curParam");
        IEnumerable queued = Field<IEnumerable>(notice, "noticeQue");
        return (cur != null && cur.desc == text) || queued.Cast<NoticeUI.NoticeParam>().Any(p => p.desc == text);
    }
}
