using System;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 20: playing with the pets at home, from the start against the stand-in server: the ball
/// game started and ended by double taps and the experience it drops picked up, and the yard toys
/// the bag reply places in the yard.
/// </summary>
[Collection("Engine")]
public class PetPlayTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public PetPlayTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "pet-play-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    [Fact]
    public void TheBallGameStartsAndEndsOnDoubleTapsAndItsExperienceIsPickedUp()
    {
        TestHelpers.EnterGame(server);
        // The ball put out from the bag.
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(1f / 30f);
        BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.mData != null && c.mData.sId == "20400001").OnClickItem();
        BagUI.i.OnClickUse();
        GameObject ball = null;
        Assert.True(TestHelpers.RunUntil(() => (ball = GameObject.Find("House/Items/20400001_7")) != null, 5));
        Engine.Step(1f / 30f);

        // A double tap starts the game, another ends it: the pet drops experience.
        FingerGestures.DoubleTap(ball);
        Assert.NotNull(PlayBallUI.i);
        // A tap before the ball has met the pet's head heads it back all the same.
        FingerGestures.Tap(ball);
        Assert.StartsWith("1/", PlayBallUI.i.lblCount.text);
        FingerGestures.DoubleTap(ball);
        Assert.False(GlobalParameters.IsPlayingBall);
        PickedExp[] orbs = Engine.Objects.Select(go => go.GetComponent<PickedExp>()).Where(orb => orb != null).ToArray();
        int dropped = orbs.Sum(orb => orb.ExpValue);
        Assert.InRange(dropped, 2, 4);

        // Tapped, the orbs fly to the top of the screen at the frames the game runs at, land there
        // and the pet has their experience.
        int exp = GlobalParameters.CurSelectedMyPetData.exp;
        foreach (PickedExp orb in orbs)
        {
            FingerGestures.Tap(orb.gameObject);
        }
        Assert.True(TestHelpers.RunUntil(() => orbs.All(orb => orb == null), 5));
        Assert.Equal(exp + dropped, GlobalParameters.CurSelectedMyPetData.exp);
    }

    [Fact]
    public void TheYardsTrapezeAndPoolArePlayedWith()
    {
        TestHelpers.EnterGame(server);
        Assert.True(TestHelpers.RunUntil(() => PetAICtrl.i.CurrPetAI != null, 5));
        NNPetAI pet = PetAICtrl.i.CurrPetAI;
        // The bag reply has placed both in the yard; a drag on the door takes the player there.
        GameObject trapeze = GameObject.Find("House/Items/42c01001_22");
        GameObject pool = GameObject.Find("House/Items/42c02001_21");
        Assert.Equal(Location.Yard, trapeze.GetComponent<PaintItemSrc>().data.location);
        FingerGestures.Drag(GameObject.Find("House/YardDoor"), new Vector2(-200f, 0f));
        Assert.True(TestHelpers.RunUntil(() => GlobalParameters.CurLocation == Location.Yard, 5));

        // A tap on the trapeze: the pet jumps on its seat and swings with it, then jumps off.
        FingerGestures.Tap(trapeze);
        Transform seat = trapeze.transform.Find("trapeze_swing");
        Assert.True(TestHelpers.RunUntil(() => pet.transform.parent == seat, 10));
        Assert.True(TestHelpers.RunUntil(() => seat.localEulerAngles.x > 180f, 2));
        Assert.True(TestHelpers.RunUntil(() => !pet.IsPlayInYard, 15));
        Assert.NotSame(seat, pet.transform.parent);

        // A tap on the pool: the pet jumps in, swims round and comes out.
        FingerGestures.Tap(pool);
        Assert.True(pet.IsPlayInYard);
        Assert.True(TestHelpers.RunUntil(() => !pet.IsPlayInYard, 30));
    }
}
