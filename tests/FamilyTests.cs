/*
 * Each test enters the game, opens the family profile and waits until the profile's name label is
 * filled from the family reply. It then drives one of the family screens: the tree, the storage,
 * the shop or the upgrades. OpenFamily keeps the player's FamilyInfoData, which is the object the
 * screens change, so assertions read counts and funds straight from it. Some steps send requests
 * to an address where nothing listens and then point back at the server, showing that a failed
 * request leaves the family's values as they were.
 */
using System;
using System.IO;
using System.Reflection;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 10: the family's screen against the stand-in server, whose family (level 1, 2000 money,
/// 200 liveness, a tree watered 100 times, two shop items) has the player as its leader.
/// </summary>
[Collection("Engine")]
public class FamilyTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test has its own server, stopped in Dispose.
    /// </summary>
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    /// <summary>
    /// OpenFamily sets this and info below; both are null until a test calls it first.
    /// </summary>
    private FamilyProfileUI profile;
    private FamilyInfoData info;

    public FamilyTests()
    {
        // A new temp folder per instance keeps files saved by one test out of the next.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "family-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    /// <summary>
    /// Entering the game, opening the family, then waiting up to 5 for the name label; info is read
    /// only after that wait.
    /// </summary>
    private void OpenFamily()
    {
        TestHelpers.EnterGame(server);
        UIParent.GetUI<MenuUI>().OnClickFamily();
        profile = FamilyProfileUI.i;
        Assert.True(TestHelpers.RunUntil(() => profile.lbName.text == "快乐一家", 5));
        info = FamilyMgr.i.GetMyFamilyInfoData();
    }

    /// <summary>
    /// What the tree's button does: NGUI's click on it (GameTool.InitEvent wired it at Start).
    /// </summary>
    private static void Click(FamilyTreeUI tree, string button)
    {
        ((GameObject)typeof(FamilyTreeUI).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree)).SendMessage("OnClick");
    }

    [Fact]
    public void TreeIsWateredThreeTimesADayAndHarvestedWhenRipe()
    {
        OpenFamily();
        profile.OnClickTree();
        FamilyTreeUI tree = UIParent.GetUI<FamilyTreeUI>();
        Engine.Step(0.05f);
        // The profile is hidden while the tree is shown, and it comes back when the tree closes.
        Assert.False(profile.gameObject.activeSelf);

        Click(tree, "btnWater");
        // The first watering raises the family total from 100 to 101.
        Assert.Equal(101, info.waterAllCount);
        Assert.Equal(76, UserMgr.i.MyUserData.Power);
        Click(tree, "btnWater");
        // A second watering at once is refused with the hint for the next watering time.
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.NEXT_WATER_HINT, string.Empty)));
        for (int i = 0; i < 2; i++)
        {
            // Moving the server clock 31 minutes lets each watering through; the refusal above
            // shows that no time had passed.
            BaseData.nowServerDateTime = BaseData.nowServerDateTime.AddMinutes(31);
            Click(tree, "btnWater");
        }
        // Three waterings in total today; the fourth, after another wait, is refused with the
        // daily limit of 3.
        Assert.Equal(3, info.todayWaterCount);
        BaseData.nowServerDateTime = BaseData.nowServerDateTime.AddMinutes(31);
        Click(tree, "btnWater");
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.NO_WATER_COUNT, 3)));

        Click(tree, "btnClose");
        Assert.True(profile.gameObject.activeSelf);

        // Ripe: the watered member harvests the bound bones once.
        info.waterAllCount = 450;
        profile.OnClickTree();
        tree = UIParent.GetUI<FamilyTreeUI>();
        Engine.Step(0.05f);
        // The bound bones held before the harvest: the tip states the gain, so with 20 held it
        // says 35 − 20 = 15.
        int bindBone = UserMgr.i.MyUserData.moneyData.BindBone;
        Click(tree, "btnGet");
        // The stand-in server's harvest leaves 35 bound bones.
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.HARVEST_SUCCESS, 35 - bindBone)));
        // Harvesting a second time on the same day is refused.
        Click(tree, "btnGet");
        Assert.True(TestHelpers.AnswerTip(LocalLang.REPEAT_HARVESTED));

        tree.OnClickAddPower();
        Assert.NotNull(UIParent.GetUI<ShopUI>());
    }

    [Fact]
    public void StoragePetsAreChosenSavedAndItsLimitSet()
    {
        OpenFamily();
        profile.OnClickStorage();
        FamilyStorageUI storage = profile.storageUI;
        // Storage holds 0 of 2 pets; the player carries 2 of 3.
        Assert.Equal("0/2", storage.lbStorageNum.text);
        Assert.Equal("2/3", storage.lbCarryNum.text);
        // Saving before any change is refused.
        storage.OnClickSave();
        Assert.True(TestHelpers.AnswerTip(LocalLang.NO_MODIFY));

        FamilyPetItem[] pets = new FamilyPetItem[2];
        for (int i = 0; i < 2; i++)
        {
            // Each item reads ItemList[0] at its own turn, and clicking it moves that pet into
            // storage, which becomes full at 2/2.
            pets[i] = new GameObject("pet" + i).AddComponent<FamilyPetItem>();
            pets[i].SetData(storage.carryWrapContent.ItemList[0], 0);
            storage.OnClickItem(pets[i]);
        }
        Assert.Equal("2/2", storage.lbStorageNum.text);
        // Saving a full storage gives a hint; after one pet is taken back out, the save asks for
        // confirmation and then succeeds.
        storage.OnClickSave();
        Assert.True(TestHelpers.AnswerTip(LocalLang.SAVE_SET_HINT));
        storage.OnClickItem(pets[1]);
        storage.OnClickSave();
        Assert.True(TestHelpers.AnswerTip(LocalLang.SAVE_INFO_CONFIRM));
        Assert.True(TestHelpers.AnswerTip(LocalLang.SAVE_SUCC));
        Assert.True(pets[0].GetData().IsInStorage());

        storage.OnClickSetting();
        InputDialogUI dialog = UIParent.GetUI<InputDialogUI>();
        // The dialog starts from the current limit of 100.
        Assert.Equal("100", dialog.input.value);
        dialog.input.value = "600";
        dialog.OnClickOK();
        // Setting 600 asks for confirmation first and then reports success.
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.CONFIRM_SET_FAMILY_STORAGE_LIMIT, 600)));
        Assert.True(TestHelpers.AnswerTip(LocalLang.SET_SUCCESS));
        Assert.Equal("600", storage.lbStorageUseLimit.text);
        // The player gave 500: too little to use the storage now.
        storage.OnClickItem(pets[0]);
        storage.OnClickSave();
        // The storage refuses the pet and names the 600 contribution that is required.
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.FAMILY_STORAGE_LACK_CONTRIBUTION, 600)));
    }

    [Fact]
    public void ShopSellsItsItemsOnceFromTheirFamilyLevel()
    {
        OpenFamily();
        profile.OnClickShop();
        FamilyShopItem food = null;
        FamilyShopItem tin = null;
        // The two shop items are told apart by their price labels, 3 and 8.
        foreach (FamilyShopItem item in profile.shopUI.items)
        {
            if (item.lblMoney.text == "3") food = item;
            if (item.lblMoney.text == "8") tin = item;
        }
        Assert.NotNull(food);
        Assert.NotNull(tin);

        tin.OnClickItem();
        // The item priced 8 needs family level 3, and the family is at level 1.
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.FAMILY_LEVEL_NOT_REACH, 3, 1)));
        food.OnClickItem();
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.BUY_MONEY_CONFIRM, 3, LocalLang.BONE, "家族狗粮")));
        // Once bought, the item shows as sold out, and its item arrives in the bag.
        Assert.True(food.spSaleOut.gameObject.activeSelf);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetDataByItemId("20100002") != null, 5));
    }

    [Fact]
    public void FamilyAndStorageUpgradeWhenTheirConditionsAreMet()
    {
        OpenFamily();
        profile.OnClickUpgrade();
        FamilyUpgradeItem family = profile.upgradeUI.upgradeItem;
        FamilyUpgradeStorageItem storage = profile.upgradeUI.upgradeStorageItem;
        // The upgrade to level 2 costs 1000 of the family's money.
        Assert.Equal("1000", family.lbMoney.text);

        // The requests fail (nothing listens where they go): the funds and liveness stay.
        TestHelpers.PointAtNothing();
        family.OnClickBtn(family.btnUpgrade);
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.CONFIRM_UPGRADE, 1000, 100)));
        Assert.True(TestHelpers.RunUntil(() => info.donateMoney == 2000 && info.liveness == 200, 5));
        Assert.Equal("1", family.lbLv.text);
        TestHelpers.PointAt(server);

        family.OnClickBtn(family.btnUpgrade);
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.CONFIRM_UPGRADE, 1000, 100)));
        Assert.True(TestHelpers.AnswerTip(LocalLang.VIP.VIP_UPD_SUCCESS));
        // The upgrade succeeds: level 2, and the funds fall from 2000 to 2000 − 1000 = 1000.
        Assert.Equal("2", family.lbLv.text);
        Assert.Equal(1000, info.donateMoney);
        // Level 3 needs 3000.
        family.OnClickBtn(family.btnUpgrade);
        // Only 1000 is left, below what level 3 needs, so the upgrade is refused.
        Assert.True(TestHelpers.AnswerTip(LocalLang.LACK_CONDITION));

        TestHelpers.PointAtNothing();
        storage.OnClickBtn(storage.btnUpgrade);
        // The storage upgrade costs 500; while the request fails, the funds stay at 1000.
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.CONFIRM_UPGRADE_STORAGE, 500)));
        Assert.True(TestHelpers.RunUntil(() => info.donateMoney == 1000, 5));
        TestHelpers.PointAt(server);
        storage.OnClickBtn(storage.btnUpgrade);
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.CONFIRM_UPGRADE_STORAGE, 500)));
        Assert.True(TestHelpers.AnswerTip(LocalLang.VIP.VIP_UPD_SUCCESS));
        Assert.Equal("2", storage.lbLv.text);

        // Setting level 5 locally and refreshing the item makes the button report the top level,
        // without any request.
        info.familyLv = 5;
        family.FreshInfo(info);
        family.OnClickBtn(family.btnUpgrade);
        Assert.True(TestHelpers.AnswerTip(LocalLang.IS_TOP_LEVEL));
    }
}
