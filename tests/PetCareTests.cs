using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 20: the player's care of the pets at home by gestures and screens: stroking a pet, the bath
/// with the wash item, choosing and naming a puppy after a birth, the ranking's first tab, and the
/// sick pet's bar and pill. Each test enters the game with the stand-in server's player (u10001:
/// its pet 20001 is sick, 20002 pregnant); what the client sends is read from its log.
/// </summary>
[Collection("Engine")]
public class PetCareTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private readonly List<string> logs = new List<string>();

    public PetCareTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "care-tests-" + Guid.NewGuid().ToString("N"));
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

    /// <summary>
    /// Within five seconds, a request sent holding all the parts.
    /// </summary>
    private bool Sent(params string[] parts)
    {
        return TestHelpers.RunUntil(() =>
        {
            lock (logs)
            {
                return logs.Any(l => l.Contains("AddSend") && parts.All(l.Contains));
            }
        }, 5);
    }

    private static NNPetAI Pet(int petId)
    {
        return PetAICtrl.i.GetBind(petId.ToString());
    }

    /// <summary>
    /// From the start to the lobby with both pets; a tap makes pet 20001 the pet of the moment.
    /// </summary>
    private NNPetAI EnterHome()
    {
        TestHelpers.EnterGame(server);
        Assert.True(TestHelpers.RunUntil(() => GlobalParameters.CurLocation == Location.Lobby && Pet(20001) != null && Pet(20002) != null, 10));
        FingerGestures.Tap(Pet(20001).gameObject);
        Assert.Same(Pet(20001), PetAICtrl.i.CurrPetAI);
        return Pet(20001);
    }

    /// <summary>
    /// The bag's item of that id chosen and used.
    /// </summary>
    private static void UseFromBag(string itemId)
    {
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(0.05f);
        BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.mData != null && c.mData.sId == itemId).OnClickItem();
        BagUI.i.OnClickUse();
    }

    [Fact]
    public void StrokingThePetRaisesItsMoodAndSendsIt()
    {
        NNPetAI pet = EnterHome();
        int emotion = pet.mPetData.m_emotion.mValue + 3 * PetConst.EMOTION_ADD_SPEED;
        FingerGestures.Drag(pet.gameObject, new Vector2(40f, 0f), 3.5f);
        Engine.Run(4f);
        Assert.Equal(emotion, pet.mPetData.m_emotion.mValue);
        Assert.True(Sent("\"msg\":\"pets\"", "\"emotion\":" + emotion));

        // Stroked five seconds on, its mood is held to the lowest stage of its needs (food's).
        FingerGestures.Drag(pet.gameObject, new Vector2(40f, 0f), 5.5f);
        Engine.Run(6f);
        Assert.Equal(pet.mPetData.m_eat.GetStage(), pet.mPetData.m_emotion.GetStage());
    }

    /// <summary>
    /// Soaping (the wash item's 10 a second) till half the lacking 60 is washed off, rinsing till
    /// 70% is, brushing to full: each step by a drag on the pet with its tool, each sent.
    /// </summary>
    [Fact]
    public void TheWashItemOpensTheBathWhoseStepsCleanThePet()
    {
        NNPetAI pet = EnterHome();
        // The shampoo is bought in the shop (its third item).
        ShopUI.OpenUI(0, 0, 0);
        Engine.Step(0.05f);
        ShopUI.i.OnClickBuy(ShopUI.i.btnBuys[2]);
        Assert.True(TestHelpers.RunUntil(() => BagMgr.i.GetDataByItemId("20300001") != null, 5));
        ShopUI.i.OnClickClose();
        UseFromBag("20300001");
        Assert.True(TestHelpers.RunUntil(() => BatheUI.i != null, 5));
        Engine.Step(0.05f);
        Assert.False(BatheUI.i.btnWater.activeSelf || BatheUI.i.btnBrush.activeSelf);
        WashItem wash = UnityEngine.Object.FindObjectsOfType<WashItem>().Single();
        int[] cleanAfter = { 70, 90, 100 };
        GameObject[] tools = { BatheUI.i.btnWash, BatheUI.i.btnWater, BatheUI.i.btnBrush };
        for (int step = 0; step < 3; step++)
        {
            Assert.True(tools[step].activeSelf);
            BatheUI.i.OnClickTool(tools[step]);
            FingerGestures.Drag(pet.gameObject, new Vector2(30f, 0f), 3.5f);
            Engine.Run(4f);
            Assert.Equal(cleanAfter[step], pet.mPetData.m_clean.mValue);
            Assert.True(Sent("\"msg\":\"pets\"", "\"clean\":" + cleanAfter[step]));
        }
        BatheUI.i.OnClickClose();
        Engine.Step(0.05f);
        Assert.Null(BatheUI.i);
        Assert.True(wash == null);
    }

    /// <summary>
    /// The birth's two puppies: the toggles are one group, the last one chosen is named; the
    /// untouched placeholder is refused.
    /// </summary>
    [Fact]
    public void APuppyChosenByItsToggleIsNamed()
    {
        EnterHome();
        NNPetAI mother = Pet(20002);
        Engine.Step(0.05f);
        Birth birth = mother.GetFollowItem(Birth.GetName(mother.mPetData)).GetComponent<Birth>();
        birth.OnClickBaby();
        Assert.True(TestHelpers.AnswerTip(LocalLang.READY_TO_BIRTH));
        // Refused (no partner), the birth stays ready to be confirmed.
        InterDto refused = new InterDto { resposeJSON = new JSONObject() };
        refused.resposeJSON.AddRecv("ret_val", "1");
        refused.resposeJSON.AddRecv("ret_type", HttpRetType.NoLover);
        birth.FreshUI(refused);
        Assert.Equal(0, mother.mPetData.babyTime);
        Assert.True(birth.tfToBirth.gameObject.activeSelf);
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<SelectPetUI>() != null, 10));
        SelectPetUI select = UIParent.GetUI<SelectPetUI>();
        Engine.Step(0.05f);
        select.togg2.value = true;
        select.togg1.value = true;
        Assert.False(select.togg2.value);
        select.OnSend();

        InputPetNameUI naming = UIParent.GetUI<InputPetNameUI>();
        Engine.Step(0.05f);
        Assert.Equal(select.labBlood1.text, naming.labMixedDegree.text);
        naming.OnClickConfirm();
        Assert.NotNull(UIParent.GetUI<InputPetNameUI>());
        naming.input.value = "小豆";
        naming.OnClickConfirm();
        Assert.True(Sent("\"msg\":\"baby\"", "\"pets_name\":\"" + "小豆".Base64Encode() + "\""));
        Assert.True(TestHelpers.RunUntil(() => Pet(20021) != null, 10));
    }

    [Fact]
    public void TheRankingOpensOnItsFirstTab()
    {
        TestHelpers.EnterGame(server);
        UIParent.GetUI<MenuUI>().OnClickPhb();
        PhbUI ui = UIParent.GetUI<PhbUI>();
        Assert.True(TestHelpers.RunUntil(() => ui.myBank.text != string.Empty, 5));
        Assert.True(ui.btnTabs[0].GetComponent<UIToggle>().value);
        Assert.Equal("LV", ui.titles[3].text);
    }

    [Fact]
    public void TheSickPetsBarShowsAndAPillCuresIt()
    {
        NNPetAI pet = EnterHome();
        PetData data = pet.mPetData;
        Assert.True(data.IsSleepTime);
        GameObject bar = pet.GetFollowItem(SickUI.GetName(data));
        Assert.NotNull(bar.GetComponent<SickUI>());
        UseFromBag("20800001");
        Assert.True(TestHelpers.RunUntil(() => !data.m_IsSick, 5));
        Assert.Equal(100, data.m_health.mValue);
        Engine.Step(0.05f);
        Assert.Null(pet.GetFollowItem(SickUI.GetName(data)));
        Assert.False(bar.activeSelf);
    }
}
