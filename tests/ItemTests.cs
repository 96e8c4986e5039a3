using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 8: the bag, the shop, items in the house and the item tables, after entering the game
/// against the stand-in server (whose bag reply holds five items of cfg_item).
/// </summary>
[Collection("Engine")]
public class ItemTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private readonly List<string> logs = new List<string>();

    public ItemTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "item-tests-" + Guid.NewGuid().ToString("N"));
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        lock (logs)
        {
            logs.Add(message);
        }
    }

    private bool Logged(string part)
    {
        lock (logs)
        {
            return logs.Any(l => l.Contains(part));
        }
    }

    /// <summary>
    /// Runs frames until TipMgr shows a tip of that content (the tips before it are passed over),
    /// and closes it; false when none comes within a second of game time.
    /// </summary>
    private static bool WaitTip(string content)
    {
        for (int frame = 0; frame < 20; frame++)
        {
            Engine.Step(0.05f);
            TipParam tip = TipMgr.i.curTip;
            TipMgr.i.curTip = null;
            if (tip != null && tip.content == content)
            {
                return true;
            }
        }
        return false;
    }

    [Fact]
    public void BagReplyFillsTheBagWithItemsOfCfgItem()
    {
        TestHelpers.EnterGame(server);

        List<BagItem> bag = BagMgr.i.MyBag;
        Assert.Equal(11, bag.Count);
        BagItem food = BagMgr.i.GetItemByKey("20100001_1");
        Assert.Equal("食物盘", food.std.name);
        Assert.Equal(3, food.num);
        Assert.Equal((int)ItemTypes.CONSUMABLES, food.Type);
        Assert.Equal("icon/20100001", GameTool.GetIcon(food.std.iconId));
        Assert.Same(food, BagMgr.i.GetDataByItemId("20100001"));

        // The sofa's time ran out in 2015; the food has no time limit.
        Assert.True(BagMgr.i.GetItemByKey("40300001_4").isExpire);
        Assert.False(food.isExpire);

        // The cells of each bag tab came with the bag.
        Assert.Equal(20, BagMgr.i.GetBagGrid((int)BagUITypeDef.FEED, 0));

        // One of an item used up: the count goes down, and at none it leaves the bag.
        BagItem pill = BagMgr.i.GetItemByItemIdIdx("20800001", 2);
        BagMgr.i.DecreaseItemNum(pill);
        Assert.Equal(1, pill.num);
        BagMgr.i.DecreaseItemNum(pill);
        Assert.Null(BagMgr.i.GetItemByKey("20800001_2"));
    }

    /// <summary>
    /// The cells of the bag showing an item (BagItemAttr with its item).
    /// </summary>
    private static List<BagItemAttr> ItemCells(BagUI bag)
    {
        return bag.wrapContent.GetComponentsInChildren<BagItemAttr>(true).Where(c => c.mData != null).ToList();
    }

    /// <summary>
    /// Enters the game, chooses the pet 20001 and opens the bag from the menu; returns the pet.
    /// </summary>
    private PetData OpenBag()
    {
        TestHelpers.EnterGame(server);
        PetData pet = UserMgr.i.MyUserData.GetAllMyPetDatas(false, false).First(p => p.m_PetId == 20001);
        UserMgr.i.MyUserData.CurSelPetData = pet;
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(0.05f);
        return pet;
    }

    [Fact]
    public void BagUiListsTheItemsAndBagLogicsOperationsApplyTheirReplies()
    {
        // The bag opens on the feed tab: its items with their counts and icons, then empty cells
        // up to the tab's 20 cells and the last cell that enlarges the bag.
        PetData pet = OpenBag();
        BagUI bag = BagUI.i;
        List<BagItemAttr> cells = ItemCells(bag);
        Assert.Equal(new[] { "20100001", "20400001", "20600001", "20800001", "60500001" }, cells.Select(c => c.mData.sId).OrderBy(id => id));
        Assert.Equal(21, bag.wrapContent.ItemList.Count);
        BagItemAttr food = cells.First(c => c.mData.sId == "20100001");
        UILabel count = (UILabel)typeof(BagItemAttr).GetField("itemNum", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(food);
        Assert.Equal("3", count.text);
        Assert.True(TestHelpers.RunUntil(() => ((UITexture)typeof(BagItemAttr).GetField("goodsTexture", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(food)).mainTexture != null, 5));

        // Choosing a cell shows its item.
        food.OnClickItem();
        Assert.Equal("食物盘", bag.lblName.text);
        Assert.Equal("3", bag.lblNum.text);

        // A xiaoyaopan pill used on the pet fills its care values.
        BagItemAttr pill = cells.First(c => c.mData.sId == "20800001");
        pill.OnClickItem();
        bag.OnClickUse();
        Assert.True(TestHelpers.RunUntil(() => pet.m_eat.mValue == PetGrowMgr.i.GetDataByLv(pet.level).m_nEatMax, 5));
        Assert.Equal(100, pet.m_health.mValue);
        Assert.Equal(1, BagMgr.i.GetItemByKey("20800001_2").num);

        // The bag cell card enlarges the feed tab: the last cell offers it, the card is used.
        bag.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.wrapData != null && c.wrapData.isLast).OnClickItem();
        Assert.True(TestHelpers.AnswerTip(LocalLang.CONFIRM_EXTEND_BAG));
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetBagGrid((int)BagUITypeDef.FEED, 0) == 25, 5));
        Assert.Null(BagMgr.i.GetDataByItemId("60500001"));
        // Without a card, the last cell offers to buy the extension.
        bag.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.wrapData != null && c.wrapData.isLast).OnClickItem();
        Assert.True(TestHelpers.AnswerTip(GameTool.GetBuySomeMoneyHint("60500001")));
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetBagGrid((int)BagUITypeDef.FEED, 0) == 30, 5));

        // Clothes put on the pet come back worn.
        bag.OnClickTab(bag.btnDress);
        BagItem cloth = BagMgr.i.GetItemByKey("10100001_3");
        ItemCells(bag).First(c => c.mData == cloth).OnClickItem();
        bag.OnClickUse();
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByKey("10100001_3").petsId == pet.m_PetId, 5));
        Assert.True(BagMgr.i.GetItemByKey("10100001_3").IsUsed);

        // The sofa's time ran out: it is marked so, and repaired for its price.
        bag.OnClickTab(bag.btnPaint);
        BagItem sofa = BagMgr.i.GetItemByKey("40300001_4");
        ItemCells(bag).First(c => c.mData == sofa).OnClickItem();
        Assert.Equal(LocalLang.ITEM_EXPIRED, bag.lblExpire.text);
        UserMgr.i.MyUserData.moneyData.Gold = 2000;
        bag.OnClickRepair();
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.REPARE_TIPS, "木沙发", 1600, LocalLang.GOLD)));
        Assert.True(TestHelpers.RunUntil(() => !sofa.isExpire, 5));

        // Placed where the player is, and the placing sent.
        bag.OnClickUse();
        Assert.Equal(GlobalParameters.CurLocation, sofa.location);
        Assert.True(TestHelpers.RunUntil(() => Logged("SubmitPlace sucess"), 5));

        // Deleted after asking.
        bag.OnClickDelete();
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.CONFIRM_DELETE_ITEM, "木沙发")));
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByKey("40300001_4") == null, 5));
        Assert.DoesNotContain(ItemCells(bag), c => c.mData == sofa);
    }

    [Fact]
    public void AnItemUseChangesThePetOnlyWhenTheServerTakesItEvenWithThePetOutOfTheScene()
    {
        PetData pet = OpenBag();
        ItemCells(BagUI.i).First(c => c.mData.sId == "20800001").OnClickItem();

        // The request fails (nothing listens where it goes): the pet is as it was.
        int failed = 0;
        GameBridge.yxClient.AddEventListener(Com.Zalsafen.Common.Enum.YxEventType.NET_ENABLE, p => failed++);
        TestHelpers.PointAtNothing();
        BagUI.i.OnClickUse();
        Assert.True(TestHelpers.RunUntil(() => failed == 1, 5));
        Assert.Equal(20, pet.m_eat.mValue);
        Assert.Equal(40, pet.m_health.mValue);

        // The pets have left the scene (as the family storage's save takes them out): the pill
        // fills the pet's data all the same.
        TestHelpers.PointAt(server);
        PetAICtrl.i.DestroyAllMyPets();
        BagUI.i.OnClickUse();
        Assert.True(TestHelpers.RunUntil(() => pet.m_health.mValue == 100, 5));
        TestHelpers.RunUntil(() => false, 0.5f);
        Assert.False(Logged("Object reference not set"));
    }

    [Fact]
    public void ShopListsItsItemsBuysWithGoldRefusesWithoutAndSendsCashToThePay()
    {
        TestHelpers.EnterGame(server);
        MoneyData money = UserMgr.i.MyUserData.moneyData;
        Assert.Equal(1200, money.Gold);

        // The shop opens from the main screen on its first tab.
        typeof(MainUI).GetMethod("OnClickShop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(MainUI.i, null);
        Engine.Step(0.05f);
        ShopUI shop = ShopUI.i;
        Assert.NotNull(shop);
        Assert.Equal("食物盘", shop.lblNames[0].text);
        Assert.Equal("100 金币", shop.lblPrices[0].text);
        // The shampoo has the VIP discount (level 1: 5% off): 142 instead of 150.
        Assert.Equal("香波", shop.lblNames[2].text);
        Assert.Equal("142 金币", shop.lblPrices[2].text);
        Assert.Equal("150", shop.lblOffs[2].text);
        Assert.Equal("1200", shop.lblGold.text);

        // The hat is limited to 100, 40 of them sold (bag_idx reply).
        shop.OnClickType(shop.btnTypes[1]);
        Assert.True(TestHelpers.RunUntil(() => shop.lblSales[0].text == "60", 5));

        // Buying the food pot: the request goes out, the gold goes down, the pot is in the bag.
        shop.OnClickType(shop.btnTypes[0]);
        shop.OnClickBuy(shop.btnBuys[0]);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetItemByKey("20100001_9001") != null, 5));
        Assert.Equal(1100, money.Gold);
        Assert.Equal("1100", shop.lblGold.text);
        Assert.True(WaitTip(string.Format(LocalLang.GET_SOME_ITEM, 1, "食物盘")));

        // Too little gold: refused with a tip, nothing sent.
        money.Gold = 50;
        int bagCount = BagMgr.i.MyBag.Count;
        shop.OnClickBuy(shop.btnBuys[0]);
        Assert.True(WaitTip(LocalLang.POOR_GOLD));
        TestHelpers.RunUntil(() => false, 1);
        Assert.Equal(bagCount, BagMgr.i.MyBag.Count);
        Assert.Equal(50, money.Gold);

        // Bones for cash go to the platform's pay, which the billing stand-in leaves unpaid.
        shop.OnClickType(shop.btnTypes[ShopUI.TYPE_BONE]);
        Assert.Equal("60骨头", shop.lblNames[0].text);
        int bones = money.TotalBone;
        shop.OnClickBuy(shop.btnBuys[0]);
        Assert.True(Logged(".DoPay]"));
        TestHelpers.RunUntil(() => false, 1);
        Assert.Equal(bones, money.TotalBone);

        shop.OnClickClose();
        Engine.Step(0.05f);
        Assert.Null(ShopUI.i);
    }

    [Fact]
    public void ItemFactoryBuildsAndPlacesTheItemsObjectsAndTheyShake()
    {
        TestHelpers.EnterGame(server);

        // The food pot of the bag is put out in the room from the bag, and the bag and menu close;
        // a water pot and a shampoo: each gets its model with the component of its kind, its name
        // (id and index) and its place under the items' tier.
        List<Transform> built = new List<Transform>();
        BagItem food = BagMgr.i.GetItemByKey("20100001_1");
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(0.05f);
        ItemCells(BagUI.i).First(c => c.mData == food).OnClickItem();
        BagUI.i.OnClickUse();
        Assert.True(TestHelpers.RunUntil(() => GlobalParameters.Instance.itemTier.Find("20100001_1") != null && BagUI.i == null, 5));
        built.Add(GlobalParameters.Instance.itemTier.Find("20100001_1"));
        BagItem water = BagMgr.i.ParseBagItem(new System.Collections.Hashtable { { "item_id", "20200001" }, { "idx", 7 }, { "num", 1 } }, UserMgr.i.strMyUserId);
        BagItem wash = BagMgr.i.ParseBagItem(new System.Collections.Hashtable { { "item_id", "20300001" }, { "idx", 8 }, { "num", 1 } }, UserMgr.i.strMyUserId);
        ItemFactory.CreateItem(water, new Vector3(30, 0, 20), (tf, param) => built.Add(tf), null);
        ItemFactory.CreateItem(wash, new Vector3(50, 0, 20), (tf, param) => built.Add(tf), null);
        Assert.True(TestHelpers.RunUntil(() => built.Count == 3, 5));
        Transform pot = built.First(tf => tf.name == "20100001_1");
        Assert.Same(food, pot.GetComponent<FoodPot>().mData);
        Assert.Same(GlobalParameters.Instance.itemTier, pot.parent);
        Assert.Equal(GlobalParameters.Instance.ActCamera.localPosition.x, pot.localPosition.x);
        Assert.NotNull(pot.GetComponent<Collider>());
        Assert.NotNull(built.First(tf => tf.name == "20200001_7").GetComponent<WaterPot>());
        Assert.NotNull(built.First(tf => tf.name == "20300001_8").GetComponent<WashItem>());
        Assert.Equal(typeof(Ball), ItemFactory.GetCompnentType(BagMgr.i.ParseBagItem(new System.Collections.Hashtable { { "item_id", "20400001" }, { "idx", 9 } }, UserMgr.i.strMyUserId)));

        // A tap shakes the pot (ItemShaker, run each frame by ItemManager) and it comes to rest.
        ItemManager.ShakeItem(pot, food.sId);
        List<float> angles = new List<float>();
        Assert.True(TestHelpers.RunUntil(() =>
        {
            angles.Add(pot.localEulerAngles.z > 180 ? pot.localEulerAngles.z - 360 : pot.localEulerAngles.z);
            return !ItemManager.IsShaking(pot);
        }, 5));
        Assert.True(angles.Max() > 4 && angles.Min() < -4);
        Assert.Equal(0, pot.localEulerAngles.z, 3);

        // The shaker alone: 20 degrees, two swings, 4 degrees less each swing.
        ItemShaker shaker = new ItemShaker(20, 2, 4, 80);
        shaker.Start();
        List<float> swing = new List<float>();
        for (int frame = 0; frame < 100 && shaker.State == ItemShaker.ShakerState.Started; frame++)
        {
            swing.Add(shaker.GetCurShakeAngle(0.05f));
        }
        Assert.Equal(20, swing.Max());
        Assert.Equal(-16, swing.Min());
        Assert.Equal(ItemShaker.ShakerState.Stoped, shaker.State);
        // Power damping halves the limit each swing: 20, then 10.
        shaker = new ItemShaker(20, 2, 0, 80, ItemShaker.ShakeDampingType.SDT_POW);
        shaker.Start();
        swing.Clear();
        for (int frame = 0; frame < 100 && shaker.State == ItemShaker.ShakerState.Started; frame++)
        {
            swing.Add(shaker.GetCurShakeAngle(0.05f));
        }
        Assert.Equal(-10, swing.Min());
    }

    [Fact]
    public void PrototypeTablesReadTheirXmlAndDescriptionsComeFromTheDescriptionTable()
    {
        TestHelpers.EnterGame(server);

        // The bag item table loads its xml when first asked for; it keeps no prototype of it.
        Assert.NotNull(BagItemPrototypeTable.i);
        Assert.Null(BagItemPrototypeTable.i.GetBagItemPrototype("20100001"));

        // The std item table reads cfg_std_item: each entry with its name and ids.
        StdItemPrototypeTable.i.ParseXml("xml/cfg_std_item");
        var table = (Dictionary<string, StdItem>)typeof(StdItemPrototypeTable)
            .GetField("stdItemPrototypeTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(StdItemPrototypeTable.i);
        Assert.Equal(2, table.Count);
        Assert.Equal("木沙发", table["40300001"].name);
        Assert.Equal("40300001", table["40300001"].iconId);

        // An item's name and description come from cfg_item_des.
        new ItemDescriptionMgr();
        StdItem sofa = ItemMgr.i.GetStdItem("40300001");
        Assert.Equal("木沙发", sofa.name);
        Assert.Equal("放在客厅里的沙发。", sofa.des);
        Assert.Equal("放在客厅里的沙发。", ItemMgr.i.GetItemDes("40300001").des);
        Assert.Null(ItemMgr.i.GetItemDes("99999999"));
    }
}
