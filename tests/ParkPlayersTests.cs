using System;
using System.Linq;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 21: the other players in the park (the socket stand-in's room holds Momo 10002, Jack 10009,
/// whom the player has blacklisted, and Amy 10003, who stays 10 s), a tap on another player's pet, and
/// the interactions of the two pets (InterUI), after entering the park through the goto menu.
/// </summary>
[Collection("Engine")]
public class ParkPlayersTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        TipMgr.i.curTip = null;
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    /// <summary>
    /// From the start into the park: the main screen's goto menu to the street, then to the park.
    /// </summary>
    private Park EnterPark()
    {
        TestHelpers.EnterGame(server);
        foreach (Location to in new[] { Location.Street, Location.Park })
        {
            MainUI.i.OnClickGoTo();
            MainUI.i.GetComponentsInChildren<GotoElementAttr>(true).First(a => a.Data != null && a.Data.location == to).OnClick();
        }
        Assert.True(TestHelpers.RunUntil(() => Park.ins != null && Park.ins.GetUserDogAi("10002") != null, 10));
        return Park.ins;
    }

    [Fact]
    public void TheRoomsOtherPlayersAreInTheParkWithTheirPetsAndLeaveWithTheRoom()
    {
        Park park = EnterPark();
        NNPetAI momoPet = park.GetUserDogAi("10002");
        Assert.Equal("Momo", park.GetUserData("10002").m_NickName);
        Assert.Equal(20101, momoPet.mPetData.m_PetId);
        Assert.False(momoPet.mPetData.IsMy);
        Assert.NotNull(park.GetUserDogAi("10009"));
        Assert.Same(PetAICtrl.i.MyPetAI, park.GetUserDogAi("10001"));

        // The pet runs in to its place.
        float x = momoPet.transform.position.x;
        Engine.Step(0.1f);
        Assert.True(momoPet.transform.position.x > x);

        // Amy leaves the room after her stay: her pet goes from the park.
        NNPetAI amyPet = park.GetUserDogAi("10003");
        Assert.NotNull(amyPet);
        Assert.True(TestHelpers.RunUntil(() => park.GetUserData("10003") == null, 15));
        Engine.Step(0.05f);
        Assert.True(amyPet == null);
        Assert.NotNull(park.GetUserDogAi("10002"));
    }

    [Fact]
    public void TappingAnotherPetShowsItsPlayerAndOpensTheInteractionUnlessBusyOrBlocked()
    {
        Park park = EnterPark();
        NNPetAI momoPet = park.GetUserDogAi("10002");

        // Busy on a facility: the player is shown, the busy tip comes, no interaction.
        FingerGestures.Tap(park.Facilities[4].gameObject);
        Assert.True(ParkMgr.i.IsBusy(UserMgr.i.MyUserId));
        FingerGestures.Tap(momoPet.gameObject);
        Assert.Equal("Momo", UIParent.GetUI<ParkUserPropUI>().lblName.text);
        Assert.True(TestHelpers.AnswerTip(LocalLang.PARK_BUSY));
        Assert.Null(UIParent.GetUI<InterUI>());
        ParkMgr.i.SetBusy(UserMgr.i.MyUserId, false);

        // Jack is on the player's blacklist.
        FingerGestures.Tap(park.GetUserDogAi("10009").gameObject);
        Assert.Equal("Jack", UIParent.GetUI<ParkUserPropUI>().UserData.m_NickName);
        Assert.True(TestHelpers.AnswerTip(string.Format(LocalLang.FORBID_HINT, "Jack")));
        Assert.Null(UIParent.GetUI<InterUI>());

        // Momo's pet: the interaction of the two pets.
        FingerGestures.Tap(momoPet.gameObject);
        InterUI inter = UIParent.GetUI<InterUI>();
        Assert.Same(momoPet, inter.otherPetAI);
        Assert.Same(park.GetUserDogAi("10001"), inter.myPetAI);
        Assert.Same(momoPet, PetAICtrl.i.OtherPetAI);
    }

    [Fact]
    public void TheInteractionsOfCfgInterAreSentAndTheirRepliesApplied()
    {
        Park park = EnterPark();
        NNPetAI momoPet = park.GetUserDogAi("10002");
        PetData myPet = park.GetUserDogAi("10001").mPetData;
        FingerGestures.Tap(momoPet.gameObject);
        InterUI inter = UIParent.GetUI<InterUI>();
        Engine.Step(0.05f);
        Assert.Equal(new[] { "拍一拍", "提问", "请求生宝宝" }, inter.Rows.Select(r => r.GetComponent<UILabel>().text).ToArray());

        // The pat (cmd 3): both pets' mood rises by the reply's val, a tip tells it; the screen closes.
        int mood = myPet.m_emotion.mValue;
        inter.OnClickInter(inter.Rows[0]);
        Assert.True(TestHelpers.AnswerTip("你拍了拍球球，两只宠物心情+5"));
        Assert.Equal(mood + 5, myPet.m_emotion.mValue);
        Assert.Equal(65, momoPet.mPetData.m_emotion.mValue);
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<InterUI>());

        // The question with its words (cmd 7).
        FingerGestures.Tap(momoPet.gameObject);
        inter = UIParent.GetUI<InterUI>();
        Engine.Step(0.05f);
        inter.inputWord.value = "你喜欢什么？";
        inter.OnClickInter(inter.Rows[1]);
        Assert.True(TestHelpers.AnswerTip("你问球球：你喜欢什么？"));

        // Asking for a baby: its screen, with Momo on the other side, sends cmd 10.
        FingerGestures.Tap(momoPet.gameObject);
        inter = UIParent.GetUI<InterUI>();
        Engine.Step(0.05f);
        inter.OnClickInter(inter.Rows[2]);
        RequestBabyUI baby = UIParent.GetUI<RequestBabyUI>();
        Assert.Equal("Momo", baby.labOtherCode.text);
        baby.OnClickSend();
        Assert.False(baby.gameObject.activeSelf);
        InterData asked = (InterData)typeof(RequestBabyUI).GetField("interData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(baby);
        Assert.Same(momoPet.mPetData, asked.tPetData);
        Assert.Equal(2, asked.baby);
    }
}
