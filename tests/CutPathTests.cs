/*
 * Each test enters the game against a local game server, drives the UI handlers directly and waits
 * on the expected result with TestHelpers.RunUntil, answering any confirmation with
 * TestHelpers.AnswerTip. xUnit builds a new instance for every test, so each gets its own server
 * and its own empty data folder. Dispose resets the engine and stops the server, so no screen or
 * manager state carries into the next test of the "Engine" collection.
 */
using System;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 22: paths that stopped short, from the start, the bag, decorating and the market.
/// </summary>
[Collection("Engine")]
public class CutPathTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public CutPathTests()
    {
        // A fresh folder under the temp path, named by a new Guid, means no file saved by another
        // test is read here.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "cut-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    /// <summary>
    /// Looks through inactive cells too, and returns the one holding this exact item; First throws
    /// when no cell shows it.
    /// </summary>
    private static BagItemAttr Cell(BagItem item)
    {
        return BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.mData == item);
    }

    [Fact]
    public void DecliningAnOptionalUpdateCarriesOnToLogin()
    {
        TestHelpers.StartGlobal(server);
        // The server's version is 1.0.0: an update is offered, and declined.
        YxCfgMgr.i.yxCfgData.strVer = "1.2.0";
        // A client version of 1.2.0 against the server's 1.0.0 offers an update, which appears as
        // a tip; the wait allows up to 10.
        Assert.True(TestHelpers.RunUntil(() => TipMgr.i.curTip != null, 10));
        TipMgr.i.OnClickCancel();
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
    }

    [Fact]
    public void TheOpenBagShowsTheCellsBought()
    {
        TestHelpers.EnterGame(server);
        UIParent.GetUI<MenuUI>().OnClickBag();
        // One frame of 0.05 lets the opened bag build its cells before they are counted.
        Engine.Step(0.05f);
        // No cell card: the last cell offers to buy cells; the feed tab's 20 become 30.
        BagMgr.i.DecreaseItemNum(BagMgr.i.GetDataByItemId("60500001"));
        // The 21 entries are the 20 feed cells plus the last cell; after the purchase, 30 plus
        // that cell gives 31.
        Assert.Equal(21, BagUI.i.wrapContent.ItemList.Count);
        // The last cell is the one whose wrapData has isLast set.
        BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.wrapData != null && c.wrapData.isLast).OnClickItem();
        Assert.True(TestHelpers.AnswerTip(GameTool.GetBuySomeMoneyHint("60500001")));
        Assert.True(TestHelpers.RunUntil(() => BagUI.i.wrapContent.ItemList.Count == 31, 5));
    }

    [Fact]
    public void ATappedPlacedItemShakes()
    {
        TestHelpers.EnterGame(server);
        BagUI.gNowType = BagUITypeDef.FEED;
        Transform paint = GameObject.Find("House/Items/40d00001_6").transform;
        FingerGestures.Tap(paint.gameObject);
        // The tap starts the shake at once, and it has to stop within 5.
        Assert.True(ItemManager.IsShaking(paint));
        Assert.True(TestHelpers.RunUntil(() => !ItemManager.IsShaking(paint), 5));
    }

    [Fact]
    public void AnExpiredChairIsRepairedWithThePlayersGold()
    {
        TestHelpers.EnterGame(server);
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(0.05f);
        BagUI.i.OnClickTab(BagUI.i.btnPaint);
        BagItem chair = BagMgr.i.GetItemByKey("40300002_9");
        // The chair is expired when the game is entered, so the repair path is taken.
        Assert.True(chair.isExpire);
        Cell(chair).OnClickItem();
        BagUI.i.OnClickRepair();
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.REPARE_TIPS, "木椅", 400, LocalLang.GOLD)));
        Assert.True(TestHelpers.RunUntil(() => !chair.isExpire, 5));
        // The player enters with 1200 gold, so the 400 repair leaves 1200 − 400 = 800.
        Assert.Equal(800, UserMgr.i.MyUserData.moneyData.Gold);
    }

    [Fact]
    public void APetGoesUpForSale()
    {
        TestHelpers.EnterGame(server);
        MainUI.i.OnClickMarket();
        Assert.True(TestHelpers.RunUntil(() => TradeUI.i != null && TradeUI.i.wrapContent.ItemList.Count > 0, 10));
        TradeUI ui = TradeUI.i;
        TradeLogic logic = GameBridge.logicMgr.GetLogic<TradeLogic>();
        // One of the player's items is already on sale, so adding this one makes 2.
        Assert.True(TestHelpers.RunUntil(() => logic.GetMyCurrentItemNum() == 1, 5));

        // The add panel, its pets' list, a pet chosen, for 30 bones.
        ui.OnBtnClick(ui.btnAddItem);
        ui.OnAddPanelBtnClick(ui.btnAddPets);
        // Showing the first pet of the list is what chooses it for sale.
        logic.ShowTradeDes((TradeData)ui.myPetsWrapContent.ItemList[0]);
        ui.priceInput.value = "30";
        ui.OnAddPanelBtnClick(ui.btnChooseBone);
        ui.OnAddPanelBtnClick(ui.btnConfirmAddItem);
        Assert.False(ui.panelAddItem.activeSelf);
        Assert.True(TestHelpers.RunUntil(() => logic.GetMyCurrentItemNum() == 2, 5));
    }

    [Fact]
    public void TheActivityOpensFromItsButtonAndADayIsSigned()
    {
        // These fields are static and outlive a test, so they are cleared before entering and only
        // this entry's handshake sets them.
        BaseData.actStartTime = null;
        BaseData.actEndTime = null;
        TestHelpers.EnterGame(server);
        // The handshake's activity began a day and a half ago: today is its second day.
        Assert.True(MainUI.i.mBtnActivity.activeSelf);
        // With the points zeroed, reaching 20 shows that opening the activity loaded them.
        CommonActivityMgr.i.actPoints = 0;
        MainUI.i.OnClickActivity();
        SummerActivityUI ui = SummerActivityUI.i;
        Assert.True(TestHelpers.RunUntil(() => CommonActivityMgr.i.actPoints == 20, 10));
        // The second tab lists the days to sign, and its second child is today.
        ui.tabArray[1].OnTabClick();
        CommonActivityRegisterItem day2 = (CommonActivityRegisterItem)ui.registerContent.mChildren[1];
        Assert.True(day2.btnReceive.isEnabled);
        day2.OnClickBtn();
        Assert.True(TestHelpers.RunUntil(() => day2.textReceived.gameObject.activeSelf, 10));
    }
}
