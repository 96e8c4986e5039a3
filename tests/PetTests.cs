using System;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 12: the pets (their model, care, adoption, recycling, breeding and sickness) and the beauty
/// contest, charm and gift requests. Each test enters the game with the stand-in server's player
/// (u10001, whose user record brings the pets 20001 and 20002), whose pets are built in the lobby.
/// </summary>
[Collection("Engine")]
public class PetTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public PetTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "pet-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        UnityTools.SetResouces(CfgPath, null);
        GlobalParameters.CurLocation = Location.None;
        Engine.Reset();
        server.Stop();
    }

    /// <summary>
    /// Starts the game, logs in on the login screen (unless the saved account logs in by itself)
    /// and waits for the main screen and the player's pets in the lobby.
    /// </summary>
    private void EnterGame()
    {
        // The client's settings name this server (the root's cfg.xml names another port).
        UnityTools.SetResouces(CfgPath, UnityTools.GetResources<string>(CfgPath).Replace("http://127.0.0.1:18080/", server.Url));
        TestHelpers.ForgetSoundPlayers();
        TestHelpers.StartGlobal(server);
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null || UIParent.GetUI<MainUI>() != null, 10));
        LoginUI login = UIParent.GetUI<LoginUI>();
        if (login != null)
        {
            login.inputAccount.value = "u10001";
            login.inputPWD.value = "p10001";
            login.OnClickBtnLogin();
        }
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<MainUI>() != null && UserMgr.i.MyUserData != null, 10));
        // The game enters the house's lobby, where the player's pets are built; the tips of the
        // start are closed.
        Assert.True(TestHelpers.RunUntil(() => GlobalParameters.CurLocation == Location.Lobby && Pet(20001) != null, 10));
        Engine.Step(0.05f);
        while (TipMgr.i.curTip != null)
        {
            TipMgr.i.OnClickCancel();
            Engine.Step(0.05f);
        }
    }

    /// <summary>
    /// The tip shown at the next frame.
    /// </summary>
    private static string Tip()
    {
        Engine.Step(0.05f);
        return TipMgr.i.curTip == null ? null : TipMgr.i.curTip.content;
    }

    private const string CfgPath = "xml/lan/zh_cn/cfg";

    private static NNPetAI Pet(int petId)
    {
        return PetAICtrl.i.GetBind(petId.ToString());
    }

    private static int TouchCount()
    {
        int count;
        TaskMgr.i.actionCountDict.TryGetValue(ETaskActionType.E_TOUCH_PET, out count);
        return count;
    }

    /// <summary>
    /// Job 1: the pet is built from its data, eats from a pot until full, is touched and bathed,
    /// leaves footprints that fade, and its needs drop every two minutes.
    /// </summary>
    [Fact]
    public void PetIsBuiltFromItsDataAndItsCareChangesItsValues()
    {
        EnterGame();
        Assert.Equal(2, PetAICtrl.i.mPetList.Count);
        NNPetAI ai = Pet(20001);
        PetData pet = ai.mPetData;
        Assert.Equal("20001", ai.gameObject.name);
        Assert.Equal(1, pet.m_PetType);
        Assert.Equal(PetModelType.A, PetPartCfgMgr.i.GetDataById(pet.m_PetType).m_head);
        Assert.Equal("A", PetPartCfgMgr.GetPetModelTypeStr(PetPartCfgMgr.i.GetDataById(pet.m_PetType).m_fur));
        Assert.Equal(Vector3.one * pet.FbxScale, ai.transform.localScale);
        Assert.NotNull(ai.transform.Find("dress_40100001"));
        Assert.NotNull(ai.GetComponent<PetModelCtrl>().mTfShadow.GetComponent<Renderer>());
        Assert.Equal(20, pet.m_eat.mValue);

        // The bag's food pot put out in the room: at its next check the hungry pet walks there and
        // eats, 20 a second (cfg_item), until it is full.
        int touches = TouchCount();
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(0.05f);
        BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.mData != null && c.mData.sId == "20100001").OnClickItem();
        BagUI.i.OnClickUse();
        Assert.True(TestHelpers.RunUntil(() => UnityEngine.Object.FindObjectsOfType<FoodPot>().Length == 1, 5));
        ai.CheckState();
        Assert.True(TestHelpers.RunUntil(() => pet.m_eat.mValue == pet.m_eat.mMax && ai.basePetScript.carePet == null, 20));
        Assert.Equal(1, TaskMgr.i.actionCountDict[ETaskActionType.E_FEED_MEAL]);
        // Eating is no touch.
        Assert.Equal(touches, TouchCount());

        // Touching raises the emotion by 2 a second.
        int emotion = pet.m_emotion.mValue;
        ai.basePetScript.StartTouch();
        Engine.Run(3.2f);
        ai.basePetScript.EndTouch();
        Assert.Equal(emotion + 3 * Com.Zalsafen.Game.Const.PetConst.EMOTION_ADD_SPEED, pet.m_emotion.mValue);

        // The bath's first step (soaping) raises the cleanliness 10 a second until half the dirt is
        // gone; then the bath screen offers the rinsing.
        UIParent.AddUIToLayer<BatheUI>(UILayerDef.MiddleLayer);
        int dirt = ai.basePetScript.SetReducedClean();
        ai.basePetScript.StartBathing(1, null);
        Assert.True(TestHelpers.RunUntil(() => BatheUI.i.IsWashDone, 10));
        Assert.True(pet.m_clean.mMax - pet.m_clean.mValue <= dirt / 2);
        Assert.True(BatheUI.i.btnWater.activeSelf);

        // The rinsing started twice with no end between: only the newer one rinses, 10 a second
        // until 70% of the dirt is gone.
        int clean = pet.m_clean.mValue;
        ai.basePetScript.StartBathing(2, null);
        ai.basePetScript.StartBathing(2, null);
        Engine.Run(1.5f);
        Assert.Equal(clean + 10, pet.m_clean.mValue);
        Assert.True(TestHelpers.RunUntil(() => BatheUI.i.IsWaterDone, 10));
        Assert.Equal(clean + 20, pet.m_clean.mValue);

        // Footprints (colour 3) appear under the paws and fade away within their 1 to 2 seconds.
        Assert.True(TestHelpers.RunUntil(() => GameObject.Find("foot_print") != null, 5));
        GameObject print = GameObject.Find("foot_print");
        Engine.Run(2.5f);
        Assert.True(print == null);

        // Two minutes on, food, water and cleanliness are one lower.
        int eat = pet.m_eat.mValue, drink = pet.m_drink.mValue;
        Engine.Run(120f, 1f);
        Assert.Equal(eat - 1, pet.m_eat.mValue);
        Assert.Equal(drink - 1, pet.m_drink.mValue);
    }

    /// <summary>
    /// Job 2: adopting asks for a code first; a code adopts the pet the server names.
    /// </summary>
    [Fact]
    public void AdoptWithACode()
    {
        EnterGame();
        AdoptUI.OpenUI();
        AdoptUI adopt = UIParent.GetUI<AdoptUI>();
        Engine.Step(0.05f);
        adopt.OnClickConfirm();
        Assert.Equal(LocalLang.INPUT_ADOPT_CODE, Tip());
        TipMgr.i.OnClickOK();

        adopt.iptCode.value = "A7K2Q9";
        adopt.OnClickConfirm();
        Assert.True(TestHelpers.RunUntil(() => Pet(20010) != null, 10));
        Assert.True(UserMgr.i.MyUserData.HasPets(20010));
        Assert.Equal(3, Pet(20010).mPetData.m_PetType);
    }

    /// <summary>
    /// Job 3: releasing needs a checked pet and keeps one, and asks first; the respite asks for its
    /// bones.
    /// </summary>
    [Fact]
    public void RecycleAndRespiteAskFirst()
    {
        EnterGame();
        RecyclePetUI.OpenUI();
        RecyclePetUI recycle = UIParent.GetUI<RecyclePetUI>();
        Engine.Step(0.05f);
        Assert.Equal(2, recycle.wrapContent.ItemList.Count);

        recycle.OnClickRecycle();
        Assert.Equal(LocalLang.RECYCLE_PET_HINT, Tip());
        TipMgr.i.OnClickOK();
        foreach (RecyclePetData row in recycle.wrapContent.ItemList)
        {
            row.isChecked = true;
        }
        recycle.OnClickRecycle();
        Assert.Equal(LocalLang.RECYCLE_MUST_HAS_A_PET, Tip());
        TipMgr.i.OnClickOK();

        foreach (RecyclePetData row in recycle.wrapContent.ItemList)
        {
            row.isChecked = row.petData.m_PetId == 20001;
        }
        recycle.OnClickRecycle();
        Assert.Equal(LocalLang.RECYCLE_PET_CONFIRM, Tip());
        TipMgr.i.OnClickOK();
        Assert.Null(Pet(20001));
        Assert.False(UserMgr.i.MyUserData.HasPets(20001));
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<RecyclePetUI>() == null, 10));

        // The respite costs 100 bones: with 45 the player is asked to buy some; with 200 the
        // confirmation takes 100 off and closes the screen.
        RecyclePetUI.OpenUI();
        recycle = UIParent.GetUI<RecyclePetUI>();
        Engine.Step(0.05f);
        recycle.OnClickRespite();
        Assert.Equal(string.Format(LocalLang.BUY_USE_BONE_LACK, 45, 100), Tip());
        TipMgr.i.OnClickCancel();
        UserMgr.i.MyUserData.moneyData.Bone = 185;
        recycle.OnClickRespite();
        Assert.Equal(string.Format(LocalLang.RESPITE_CONFIRM, 100), Tip());
        TipMgr.i.OnClickOK();
        Assert.Equal(100, UserMgr.i.MyUserData.moneyData.TotalBone);
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<RecyclePetUI>());
    }

    /// <summary>
    /// Job 4: asking for a baby, the birth of the pregnant pet, choosing a puppy and naming it.
    /// </summary>
    [Fact]
    public void BreedingFromTheRequestToTheNamedBaby()
    {
        EnterGame();

        // The request: the other player chooses first (the second toggle).
        RequestBabyUI request = UIParent.AddUIToLayer<RequestBabyUI>(UILayerDef.MiddleLayer);
        UserMgr.i.VisitData = UserMgr.i.MyUserData;
        InterData interData = new InterData { petId = 20001, tPetId = 20101, tPetData = Pet(20002).mPetData.partner };
        request.Init(interData);
        UIToggle otherFirst = new GameObject("otherFirst").AddComponent<UIToggle>();
        otherFirst.onChange.Add(new EventDelegate(request.OnValueChange2));
        otherFirst.value = true;
        request.OnClickSend();
        Assert.Equal(3, interData.baby);
        Assert.False(request.gameObject.activeSelf);

        // The pregnant pet's time is up: its bar over the head offers the birth.
        NNPetAI mother = Pet(20002);
        GameObject birthGo = mother.GetFollowItem(Birth.GetName(mother.mPetData));
        Assert.NotNull(birthGo);
        Engine.Step(0.05f);
        Birth birth = birthGo.GetComponent<Birth>();
        Assert.True(birth.tfToBirth.gameObject.activeSelf);
        birth.OnClickBaby();
        Assert.Equal(LocalLang.READY_TO_BIRTH, Tip());
        TipMgr.i.OnClickOK();

        // The litter of two: the player chooses first.
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<SelectPetUI>() != null, 10));
        Assert.False(mother.mPetData.IsConceive);
        SelectPetUI select = UIParent.GetUI<SelectPetUI>();
        Engine.Step(0.05f);
        Assert.Equal(LocalLang.SLT_BABY_TWO, select.labDesc.text);
        select.OnSend();
        Assert.Equal(LocalLang.LACK_SLT_DOG, Tip());
        TipMgr.i.OnClickOK();
        select.togg1.onChange.Add(new EventDelegate(select.OnValueChange1));
        select.togg1.value = true;
        select.OnSend();

        // Naming: the untouched placeholder is refused; a name claims the puppy.
        InputPetNameUI naming = UIParent.GetUI<InputPetNameUI>();
        Assert.NotNull(naming);
        Engine.Step(0.05f);
        Assert.Equal(LocalLang.INPUT_NAME, naming.input.value);
        naming.OnClickConfirm();
        Assert.NotNull(UIParent.GetUI<InputPetNameUI>());
        naming.input.value = "小豆";
        naming.OnClickConfirm();
        Assert.True(TestHelpers.RunUntil(() => Pet(20021) != null, 10));
        Assert.True(UserMgr.i.MyUserData.HasPets(20021));
        Assert.Null(UIParent.GetUI<SelectPetUI>());
    }

    /// <summary>
    /// Job 5: a sick pet whose needs are met sleeps it off under the sick bar, which fills by the
    /// minute; after an hour it is well and the bar closes.
    /// </summary>
    [Fact]
    public void SickBarFollowsTheSickPet()
    {
        EnterGame();
        NNPetAI ai = Pet(20001);
        PetData pet = ai.mPetData;
        pet.m_IsSick = true;
        pet.m_health.mValue = 40;
        pet.m_eat.mValue = pet.m_eat.mMax;
        pet.m_drink.mValue = pet.m_drink.mMax;
        pet.m_clean.mValue = pet.m_clean.mMax;
        pet.m_emotion.mValue = pet.m_emotion.mMax;

        // The end of a care with all needs met starts the sick sleep.
        ai.basePetScript.StartTouch();
        ai.basePetScript.EndTouch();
        Assert.True(pet.IsSleepTime);
        GameObject sickGo = ai.GetFollowItem(SickUI.GetName(pet));
        Assert.NotNull(sickGo);
        SickUI sick = sickGo.GetComponent<SickUI>();
        Engine.Step(0.05f);
        Assert.Equal(0f, sick.progressBar.value, 2);

        // Half an hour on, the minute's check shows half a bar.
        pet.sickSleepTime = CommonUtils.GetFormatDate(DateTime.Now.AddMinutes(-30), "yyyy-MM-dd HH:mm:ss");
        Engine.Run(60f, 1f);
        Assert.Equal(0.5f, sick.progressBar.value, 1);

        // An hour on, the pet is well again and the bar is gone.
        pet.sickSleepTime = CommonUtils.GetFormatDate(DateTime.Now.AddMinutes(-61), "yyyy-MM-dd HH:mm:ss");
        Engine.Run(60f, 1f);
        Assert.True(TestHelpers.RunUntil(() => !pet.m_IsSick, 10));
        Assert.Equal(100, pet.m_health.mValue);
        Engine.Step(0.05f);
        Assert.Null(ai.GetFollowItem(SickUI.GetName(pet)));
    }

    /// <summary>
    /// Job 6: the beauty contest's, charm ranking's and gift requests reach the server and their
    /// replies are applied: a vote spends its item, gifts are kept, a sent gift spends its item, a
    /// taken gift joins the bag.
    /// </summary>
    [Fact]
    public void BeautyCharmAndGiftRequests()
    {
        EnterGame();
        BagItem voteItem = BagMgr.i.GetDataByItemId("20100001");
        int voteItems = voteItem.num;
        bool voted = false;
        BeautyDto vote = GameTool.GetDto<BeautyDto>();
        vote.votedUserId = 10002;
        vote.signUpId = 1;
        vote.itemId = "20100001";
        vote.itemIdx = voteItem.idx.ToString();
        vote.uiCallback = dto => voted = dto.IsSuccess;
        GameBridge.logicMgr.GetLogic<BeautyLogic>().SendBeautyVoteMsg(vote);
        Assert.True(TestHelpers.RunUntil(() => voted, 10));
        Assert.Equal(voteItems - 1, voteItem.num);

        bool ranked = false;
        BeautyDto rank = GameTool.GetDto<BeautyDto>();
        rank.uiCallback = dto => ranked = dto.GetRecd<System.Collections.ArrayList>("rank_list").Count == 1;
        GameBridge.logicMgr.GetLogic<BeautyLogic>().SendGetRankInfoMsg(rank);
        Assert.True(TestHelpers.RunUntil(() => ranked, 10));

        bool charmed = false;
        CharmDto charm = GameTool.GetDto<CharmDto>();
        charm.uiCallback = dto => charmed = dto.IsSuccess && dto.msg == "charm" && dto.cmd == "1";
        GameBridge.logicMgr.GetLogic<CharmLogic>().GetRefrashData(charm);
        Assert.True(TestHelpers.RunUntil(() => charmed, 10));

        // The gifts received come with any gift reply.
        GiftDto get = GameTool.GetDto<GiftDto>();
        get.msg = "gift";
        get.cmd = "1";
        GameBridge.yxClient.SendHTTP(get);
        Assert.True(TestHelpers.RunUntil(() => GiftMgr.i.GetMaxId() == 502, 10));

        BagItem giftItem = BagMgr.i.GetDataByItemId("20800001");
        int giftItems = giftItem.num;
        GiftDto send = GameTool.GetDto<GiftDto>();
        send.msg = "gift";
        send.cmd = "2";
        send.tUserId = 10002;
        send.itemId = "20800001";
        send.sendWord = "送你";
        GameBridge.yxClient.SendHTTP(send);
        Assert.True(TestHelpers.RunUntil(() => giftItem.num == giftItems - 1, 10));

        GiftDto take = GameTool.GetDto<GiftDto>();
        take.msg = "gift";
        take.cmd = "5";
        take.id = 501;
        GameBridge.yxClient.SendHTTP(take);
        Assert.True(TestHelpers.RunUntil(() => GiftMgr.i.GetGift(501) == null, 10));
        Assert.NotNull(BagMgr.i.GetItemByItemIdIdx("60500001", 6));
    }
}
