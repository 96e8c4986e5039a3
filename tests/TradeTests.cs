/*
 * Tests drive the market screen through its UI handlers and TradeLogic against a GameServer
 * started for each test. xUnit builds a new class instance per test, so every test gets its own
 * server and temp data folder, and Dispose resets the Engine and stops the server. Each test calls
 * OpenMarket first, because only it sets ui and logic. Asynchronous results are polled with
 * TestHelpers.RunUntil under a time limit, so a missing reply fails an assert instead of hanging.
 * The Engine collection keeps these tests from running in parallel with other tests in that
 * collection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 9: the market, opened from the main screen, against the stand-in server (eight item and two
/// pet listings newest, two older ones, one listing of the player's own).
/// </summary>
[Collection("Engine")]
public class TradeTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private TradeUI ui;
    private TradeLogic logic;

    public TradeTests()
    {
        // A fresh folder named by a new Guid keeps data saved by one test from being seen by the
        // next.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "trade-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    private void OpenMarket()
    {
        TestHelpers.EnterGame(server);
        MainUI.i.OnClickMarket();
        // Waits until the market UI exists and its list holds rows, meaning the first listings
        // have arrived.
        Assert.True(TestHelpers.RunUntil(() => TradeUI.i != null && TradeUI.i.wrapContent.ItemList.Count > 0, 10));
        ui = TradeUI.i;
        logic = GameBridge.logicMgr.GetLogic<TradeLogic>();
        // Tests rely on the player starting with exactly one listing of their own, so later counts
        // are relative to 1.
        Assert.True(TestHelpers.RunUntil(() => logic.GetMyCurrentItemNum() == 1, 5));
    }

    /// <summary>
    /// The note is shown, or waits its turn behind the one shown (NoticeUI shows one at a time).
    /// </summary>
    private bool Noted(string text)
    {
        // Reads NoticeUI's private queue by reflection; if the field is renamed, GetField returns
        // null and the GetValue call below throws.
        FieldInfo queue = typeof(NoticeUI).GetField("noticeQue", BindingFlags.NonPublic | BindingFlags.Instance);
        return TestHelpers.RunUntil(() =>
        {
            NoticeUI notice = UIParent.GetUI<NoticeUI>();
            // A null NoticeUI keeps the poll going; otherwise the text matches if it is on the
            // label or is the desc of any queued NoticeParam.
            return notice != null && (notice.labText.text == text
                || ((IEnumerable)queue.GetValue(notice)).Cast<NoticeUI.NoticeParam>().Any(x => x.desc == text));
        }, 5);
    }

    [Fact]
    public void TabsAskForTheirListingsAndPagesMove()
    {
        OpenMarket();
        // Eight item listings, six a page.
        Assert.Equal(6, ui.wrapContent.ItemList.Count);
        // Eight listings at six a page rounds up to 2 pages, so page 2 shows the remaining 2 rows.
        Assert.Contains("  /  2", ui.lblCurrentPage.text);

        ui.OnBtnClick(ui.btnRightPage);
        Assert.Equal(2, ui.wrapContent.ItemList.Count);
        // Past the last page the older listings come.
        ui.OnBtnClick(ui.btnRightPage);
        // This page fetches from the server, so the row count is polled rather than checked at
        // once.
        Assert.True(TestHelpers.RunUntil(() => ui.wrapContent.ItemList.Count == 4, 5));
        ui.OnBtnClick(ui.btnLeftPage);
        Assert.Equal(1, logic.GetCurrentPage());
        ui.jumpInput.value = "9";
        ui.OnBtnClick(ui.btnJumpPage);
        // Jumping to page 9 rewrites the input to "2", the highest page allowed.
        Assert.Equal("2", ui.jumpInput.value);

        ui.OnBtnClick(ui.tabPets);
        Assert.True(TestHelpers.RunUntil(() => ui.wrapContent.ItemList.Count == 2, 5));
        Assert.All(ui.wrapContent.ItemList, row => Assert.NotNull(((TradeData)row).petData));

        // The tab has just asked: a refresh waits its ten seconds.
        ui.OnBtnClick(ui.btnRefresh);
        // The message is formatted with 10, matching the wait; Engine.Step(10f) then advances time
        // so the PETS tab may refresh, and one refresh closes it again.
        Assert.True(Noted(string.Format(LocalLang.TRADE.TRADE_REFRESH_LATER, 10)));
        Engine.Step(10f);
        Assert.True(logic.CanDoTabRefresh(TradeType.PETS));
        ui.OnBtnClick(ui.btnRefresh);
        Assert.False(logic.CanDoTabRefresh(TradeType.PETS));
    }

    [Fact]
    public void AnItemGoesUpForSaleWithItsFeeAndComesBack()
    {
        OpenMarket();
        MoneyData money = UserMgr.i.MyUserData.moneyData;
        ui.OnBtnClick(ui.btnAddItem);
        // The fee in coins is open once a day; the next time limit costs bones.
        Assert.Equal("200" + LocalLang.TRADE.TRADE_FEE_COIN, ui.lblFee.text);
        ui.OnAddPanelBtnClick(ui.btnRightTime);
        Assert.Equal("2" + LocalLang.TRADE.TRADE_FEE_BONE, ui.lblFee.text);
        Assert.Equal(string.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, 24), ui.lblTime.text);
        ui.OnAddPanelBtnClick(ui.btnLeftTime);

        // The food chosen in the bag that the add panel opened, for 30 bones.
        Engine.Step(0.05f);
        BagItem food = BagMgr.i.GetItemByKey("20100001_1");
        // Picks the row whose mData is this very BagItem object.
        BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>().First(c => c.mData == food).OnClickItem();
        Assert.Equal("食物盘", ui.lblItemName.text);
        ui.priceInput.value = "1";
        ui.OnAddPanelBtnClick(ui.btnConfirmAddItem);
        // A price of 1 is refused with the SALE_PRICE_MUST_MORE_THAN_2 tip before anything is
        // sent.
        Assert.True(TestHelpers.AnswerTip(LocalLang.SALE_PRICE_MUST_MORE_THAN_2));
        ui.priceInput.value = "30";
        ui.OnAddPanelBtnClick(ui.btnChooseBone);
        ui.OnAddPanelBtnClick(ui.btnConfirmAddItem);
        // Listing takes the food out of the bag's stack, leaving 2.
        Assert.Equal(2, food.num);
        Assert.True(Noted(LocalLang.TRADE.TRADE_SUCC_ADD_ITEM));
        Assert.Equal(2, logic.GetMyCurrentItemNum());
        Assert.False(logic.IfCanUseCoin());

        // My listings; one is taken back and its food returns to the bag.
        ui.OnBtnClick(ui.tabMyItems);
        int mine = logic.GetMyCurrentItemNum();
        Assert.Equal(mine, ui.myWrapContent.ItemList.Count);
        // Showing one of the player's own listings opens chooseTypePanel, whose btnChoosePet takes
        // the listing off sale.
        logic.ShowTradeDes((TradeData)ui.myWrapContent.ItemList[0]);
        Assert.True(ui.chooseTypePanel.activeSelf);
        ui.OnBtnClick(ui.btnChoosePet);
        Assert.True(Noted(LocalLang.TRADE.TRADE_SUCC_OFF_ITEM));
        Assert.Equal(mine - 1, logic.GetMyCurrentItemNum());
        Assert.NotNull(BagMgr.i.GetItemByKey("20100001_32"));
    }

    [Fact]
    public void BuyingAsksTheTradePasswordAndNeedsTheMoney()
    {
        OpenMarket();
        // The password is kept as an Md5 hash, so it is set the same way here.
        UserMgr.i.MyUserData.tradePwd = CommonUtils.Md5("abc123");
        // A standalone row component is enough to call the buy handlers on any TradeData.
        TradeWrapItem row = new GameObject("row").AddComponent<TradeWrapItem>();

        // 5000 coins is more than the player has.
        row.SetData(ui.wrapContent.ItemList.Cast<TradeData>().First(x => x.id == 9008), 0);
        row.OnBtnClick(row.btnBuy);
        Assert.True(TestHelpers.AnswerTip(LocalLang.TRADE.TRADE_CONFIRM_BUY));
        Assert.True(Noted(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD_BUY));
        // The money check comes before the password, so the password panel never opens.
        Assert.False(ui.inputPwdPanel.gameObject.activeSelf);

        TradeData cheap = ui.wrapContent.ItemList.Cast<TradeData>().First(x => x.id == 9003);
        row.SetData(cheap, 0);
        // Calling BuyCallFunc directly skips the confirm tip and goes straight to the password
        // panel.
        row.BuyCallFunc(null);
        Assert.True(ui.inputPwdPanel.gameObject.activeSelf);
        ui.inputPwdInput.value = "wrong1";
        ui.OnClickInputPwdBtnOK();
        Assert.True(TestHelpers.AnswerTip(LocalLang.TRADE.TRADE_PWD_ERROR));

        row.BuyCallFunc(null);
        ui.inputPwdInput.value = "abc123";
        ui.OnClickInputPwdBtnOK();
        Assert.True(Noted(LocalLang.TRADE.TRADE_SUCC_BUY_ITEM));
        // A successful buy adds the food to the bag and drops the listing from the shown list.
        Assert.NotNull(BagMgr.i.GetItemByKey("20100001_31"));
        Assert.DoesNotContain(cheap, ui.wrapContent.ItemList);
    }

    [Fact]
    public void TradePasswordIsSetChangedAndAskedForAgain()
    {
        OpenMarket();
        UserData user = UserMgr.i.MyUserData;
        ui.OnClickSetTradePwd(null);
        ui.OnClickSetPwdBtnOK();
        // An empty password gets INPUT_PSW, "abc" gets LIMIT_PSW, and "abc123" is accepted.
        Assert.True(TestHelpers.AnswerTip(LocalLang.INPUT_PSW));
        ui.setPwdInput.value = "abc";
        ui.OnClickSetPwdBtnOK();
        Assert.True(TestHelpers.AnswerTip(LocalLang.LIMIT_PSW));
        ui.setPwdInput.value = "abc123";
        ui.OnClickSetPwdBtnOK();
        Assert.True(TestHelpers.AnswerTip(LocalLang.SET_SUCCESS));
        Assert.True(user.IsCorrectTradePwd("abc123"));

        ui.OnClickInputPwdBtnChgPwd();
        ui.chgPwdOldInput.value = "abc999";
        ui.OnClickChgPwdBtnOK();
        // A wrong old password leaves the stored one unchanged.
        Assert.True(TestHelpers.AnswerTip(LocalLang.OLD_PWD_ERROR));
        ui.chgPwdOldInput.value = "abc123";
        ui.chgPwdNewInput.value = "xyz789";
        ui.OnClickChgPwdBtnOK();
        Assert.True(TestHelpers.AnswerTip(LocalLang.MODIFY_SUCC));
        Assert.True(user.IsCorrectTradePwd("xyz789"));

        ui.OnClickInputPwdBtnFogotPwd();
        ui.OnClickFogotPwdBtnOK();
        // The forgot-password panel first asks for a new password, then closes after a successful
        // reset.
        Assert.True(TestHelpers.AnswerTip(LocalLang.INPUT_NEW_PWD));
        ui.fogotPwdInput.value = "new456";
        ui.OnClickFogotPwdBtnOK();
        Assert.True(TestHelpers.AnswerTip(LocalLang.FIND_SUCCESS_HINT));
        Assert.False(ui.fogotPwdPanel.gameObject.activeSelf);
    }
}
