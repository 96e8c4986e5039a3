using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 13: the toys (ball, frisbee, balloon, treat), the pick-ups and the small scene scripts, in
/// the house after entering the game against the stand-in server. Physics is not simulated: where a
/// script acts on a collision, the test sends the collision as the engine would.
/// </summary>
[Collection("Engine")]
public class ToyTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private readonly List<string> logs = new List<string>();
    private readonly List<string> exceptions = new List<string>();

    public ToyTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "toy-tests-" + Guid.NewGuid().ToString("N"));
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        server.Stop();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        lock (logs)
        {
            (type == LogType.Exception ? exceptions : logs).Add(message);
        }
    }

    /// <summary>
    /// From the start: the account u10001 logs in and the game is entered; the player is in the
    /// house with a pet.
    /// </summary>
    private NNPetAI EnterHouse()
    {
        TestHelpers.EnterGame(server);
        Assert.True(TestHelpers.RunUntil(() => House.i != null && PetAICtrl.i.CurrPetAI != null, 5));
        return PetAICtrl.i.CurrPetAI;
    }

    /// <summary>
    /// The pet's head, as its prefab holds it: what a thrown thing hits.
    /// </summary>
    private static Collider Head(NNPetAI pet)
    {
        Transform head = pet.transform.Find("HeadCube");
        if (head == null)
        {
            head = new GameObject("HeadCube").transform;
            head.gameObject.tag = "dog";
            head.parent = pet.transform;
            head.localPosition = new Vector3(0, 20, 0);
            head.gameObject.AddComponent<BoxCollider>();
        }
        return head.GetComponent<Collider>();
    }

    /// <summary>
    /// A toy of the bag put out in the house from the bag, opened from the menu; a frame runs its
    /// Start.
    /// </summary>
    private static T CreateToy<T>(string itemId) where T : ItemBase
    {
        UIParent.GetUI<MenuUI>().OnClickBag();
        Engine.Step(0.05f);
        BagUI.i.wrapContent.GetComponentsInChildren<BagItemAttr>(true).First(c => c.mData != null && c.mData.sId == itemId).OnClickItem();
        BagUI.i.OnClickUse();
        Transform made = null;
        Assert.True(TestHelpers.RunUntil(() => (made = GlobalParameters.Instance.itemTier.Cast<Transform>().FirstOrDefault(tf => tf.name.StartsWith(itemId + "_"))) != null, 5));
        Engine.Step(0.05f);
        return made.GetComponent<T>();
    }

    /// <summary>
    /// Runs frames of a sixtieth of a second until done holds, at most count of them.
    /// </summary>
    private static bool RunFrames(Func<bool> done, int count)
    {
        for (int frame = 0; frame < count && !done(); frame++)
        {
            Engine.Step(1f / 60f);
        }
        return done();
    }

    private static int ActionCount(ETaskActionType action)
    {
        int count;
        TaskMgr.i.actionCountDict.TryGetValue(action, out count);
        return count;
    }

    [Fact]
    public void BallFrisbeeAndBalloonAreMovedAndThePetChasesAndCatches()
    {
        NNPetAI pet = EnterHouse();
        PetData petData = pet.mPetData;
        Collider head = Head(pet);

        // The ball, dragged by the finger, follows it; let go, the pet is sent after it and
        // reaches it.
        Ball ball = CreateToy<Ball>("20400001");
        Vector3 before = ball.transform.position;
        FingerGestures.Drag(ball.gameObject, new Vector2(60, 0));
        Assert.NotEqual(before, ball.transform.position);
        Assert.Equal("follow_ball", pet.curPetAIParam.curPlayBehavior.name);
        NAICmdFollowBall follow = (NAICmdFollowBall)NAICmdMgr.i.GetAICmd(pet, "follow_ball");
        Assert.Same(ball.transform, follow.targetTf);
        Assert.True(TestHelpers.RunUntil(() => follow.isCatched, 10));
        Assert.Equal("ai", pet.curPetAIParam.curPlayBehavior.stateType);

        // A double tap starts the ball game: the pet stands for it and the counter opens.
        FingerGestures.DoubleTap(ball.gameObject);
        Assert.True(GlobalParameters.IsPlayingBall);
        Assert.Equal("play_ball", pet.curPetAIParam.curPlayBehavior.name);
        Assert.NotNull(PlayBallUI.i);

        // The ball meets the pet's head; each tap then heads it back: the counter counts.
        ball.SendMessage("OnCollisionEnter", new Collision { collider = head });
        int best = UserMgr.i.MyUserData.MaxBallPlayCount;
        FingerGestures.Tap(ball.gameObject);
        FingerGestures.Tap(ball.gameObject);
        Assert.Equal("2/" + best, PlayBallUI.i.lblCount.text);

        // It falls on the floor: the game ends; the task and achievement counts move, the pet is
        // happier and drops experience, and the best game is kept.
        int emotion = petData.m_emotion.mValue;
        int plays = ActionCount(ETaskActionType.E_PLAY_BALL);
        AchievementData catches = AchievementMgr.i.GetAchieveData(101);
        int caught = catches != null ? catches.nProgress : 0;
        ball.SendMessage("OnCollisionEnter", new Collision { collider = House.i.CurrentFloor.GetComponent<Collider>() });
        Assert.False(GlobalParameters.IsPlayingBall);
        Assert.Equal(plays + 2, ActionCount(ETaskActionType.E_PLAY_BALL));
        // (An achievement already reached stays as it is.)
        int target = AchievementMgr.i.GetAchieveItem(101).nTargetNum;
        Assert.Equal(caught >= target ? caught : caught + 2, AchievementMgr.i.GetAchieveData(101).nProgress);
        Assert.Equal(emotion + 4, petData.m_emotion.mValue);
        Assert.Equal(Math.Max(best, 2), UserMgr.i.MyUserData.MaxBallPlayCount);
        Assert.Contains(Engine.Objects, go => go.GetComponent<PickedExp>() != null);
        Engine.Step(0.05f);
        Assert.Null(PlayBallUI.i);

        // The frisbee, thrown by a drag, flies; the pet runs under it and catches it, brings it
        // back to the middle of the screen and drops it there.
        Frisbee frisbee = CreateToy<Frisbee>("20600001");
        int frisbees = ActionCount(ETaskActionType.E_CATCH_FRISBEE);
        FingerGestures.Drag(frisbee.gameObject, new Vector2(80, 40));
        Assert.Equal("follow_frisbee", pet.curPetAIParam.curPlayBehavior.name);
        NAICmdFollowFrisbee chase = (NAICmdFollowFrisbee)NAICmdMgr.i.GetAICmd(pet, "follow_frisbee");
        Assert.True(TestHelpers.RunUntil(() => chase.isCatched, 20));
        Assert.Same(pet.petModeCtrl.mTfTake, frisbee.transform.parent);
        Assert.Equal(frisbees + 1, ActionCount(ETaskActionType.E_CATCH_FRISBEE));
        emotion = petData.m_emotion.mValue;
        Assert.True(TestHelpers.RunUntil(() => pet.curPetAIParam.curPlayBehavior.name == "screen_ai", 20));
        Assert.Same(GlobalParameters.Instance.itemTier, frisbee.transform.parent);
        Assert.Equal(Math.Min(emotion + 20, petData.m_emotion.mMax), petData.m_emotion.mValue);

        // The balloon rises no higher than the top of the view; a finger on it holds it still,
        // and let go it is free to rise again.
        GameObject balloonGo = new GameObject("balloon");
        balloonGo.transform.parent = GlobalParameters.Instance.itemTier;
        Balloon balloon = balloonGo.AddComponent<Balloon>();
        // A balloon of its own: its prefab holds no parent balloon.
        UnityEngine.Object.DestroyImmediate(balloon.parent.gameObject);
        balloon.parent = null;
        Hashtable table = new Hashtable();
        table["item_id"] = "20400001";
        table["idx"] = 13;
        table["num"] = 1;
        balloon.mData = BagMgr.i.ParseBagItem(table, UserMgr.i.strMyUserId);
        balloon.mData.location = Location.Lobby;
        balloon.Init();
        Rigidbody body = balloon.GetComponent<Rigidbody>();
        Assert.False(body.isKinematic);
        Assert.False(body.useGravity);
        Engine.Step(0.05f);
        balloon.transform.position = new Vector3(0, 5000, 0);
        Engine.Step(0.05f);
        Assert.InRange(balloon.transform.position.y, 1f, 4999f);
        // At the top, it is still held in its area.
        balloon.transform.position += Vector3.right * 5000;
        Engine.Step(0.05f);
        Assert.Equal(House.i.GetActScope(Location.Lobby)[1], balloon.transform.position.x);
        balloon.CallOnFingerDown(new FingerDownEvent());
        Assert.True(body.isKinematic);
        balloon.CallOnFingerUp();
        Assert.False(body.isKinematic);
        Assert.Equal(Vector3.one * 3, balloon.transform.localScale);

        // Taken away by the player, it leaves the house.
        balloon.CallGC(true);
        Assert.Equal(Location.None, balloon.mData.location);
        Engine.Step(0.05f);
        Assert.True(balloonGo == null);

        // Collected, a balloon of its own goes with its object.
        Balloon other = new GameObject("balloon").AddComponent<Balloon>();
        UnityEngine.Object.DestroyImmediate(other.parent.gameObject);
        other.parent = null;
        other.mData = balloon.mData;
        GameObject otherGo = other.gameObject;
        other.GC();
        Engine.Step(0.05f);
        Assert.True(otherGo == null);

        // With no pet in the room, the frisbee is thrown all the same, with none to chase it.
        PetAICtrl.i.DestroyAllMyPets();
        FingerGestures.Drag(frisbee.gameObject, new Vector2(80, 40));
        Engine.Step(0.05f);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void PickUpsAreCollectedIntoTheUsersValuesWithTheirEffect()
    {
        NNPetAI pet = EnterHouse();
        PropManager props = GameHelper.GetPropManager();

        // Coins: tapped, they fly to the gold and are the player's.
        MoneyData money = UserMgr.i.MyUserData.moneyData;
        int gold = money.Gold;
        GameObject coin = props.CreatPickedCoin(3, pet.transform, CoinSource.TouchPet);
        Assert.True(coin.CompareTag("gold"));
        Engine.Step(1f / 60f);
        FingerGestures.Tap(coin);
        Assert.True(RunFrames(() => coin == null, 120));
        Engine.Step(1f / 60f);
        Assert.Equal(gold + 3, money.Gold);
        Assert.Contains(ExpEffectUI.i.GetComponentsInChildren<Transform>(), tf => tf.name == "exp_effect");

        // Experience for the pet comes as orbs of 5 and 1: tapped, they fly to the top of the
        // screen and the pet has it.
        int petExp = pet.mPetData.exp;
        props.CreatPickedExp(6, pet.transform, pet.mPetData.m_PetId);
        List<PickedExp> orbs = Engine.Objects.Select(go => go.GetComponent<PickedExp>()).Where(orb => orb != null).ToList();
        Assert.Equal(new[] { 1, 5 }, orbs.Select(orb => orb.ExpValue).OrderBy(v => v));
        Engine.Step(1f / 60f);
        foreach (PickedExp orb in orbs)
        {
            FingerGestures.Tap(orb.gameObject);
        }
        Assert.True(RunFrames(() => orbs.All(orb => orb == null), 120));
        Assert.Equal(petExp + 6, pet.mPetData.exp);

        // Care points for caring: the pet catches the orb while it falls, and the player has them.
        int userExp = UserMgr.i.MyUserData.exp;
        props.CreatPickedCare(2, pet.transform);
        List<PickedExp> cares = Engine.Objects.Select(go => go.GetComponent<PickedExp>()).Where(orb => orb != null && !orb.IsPetExp).ToList();
        Assert.Equal(2, cares.Count);
        Engine.Step(1f / 60f);
        foreach (PickedExp orb in cares)
        {
            orb.SendMessage("OnCollisionEnter", new Collision { collider = Head(pet) });
        }
        Assert.True(RunFrames(() => cares.All(orb => orb == null), 120));
        Assert.Equal(userExp + 2, UserMgr.i.MyUserData.exp);

        // An item (an activity's treasure) flies to its place on the screen when picked up.
        props.CreatPickedItem(1, pet.transform, Resources.Load("ItemRes/Other/treasure") as GameObject, new Vector2(Screen.width - 10, Screen.height / 2 + 80));
        PickedItem treasure = Engine.Objects.Select(go => go.GetComponent<PickedItem>()).First(item => item != null);
        Engine.Step(1f / 60f);
        FingerGestures.Tap(treasure.gameObject);
        Assert.True(RunFrames(() => treasure == null, 120));
    }

    [Fact]
    public void TreatIsThrownToThePetsMouthAndEaten()
    {
        NNPetAI pet = EnterHouse();
        GameObject go = new GameObject("cooky");
        go.transform.parent = GlobalParameters.Instance.itemTier;
        go.transform.position = pet.petModeCtrl.mTfMouth.position + new Vector3(0, -50, 200);
        Cooky cooky = go.AddComponent<Cooky>();
        Rigidbody body = go.GetComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = Vector3.one;

        // Thrown up to the pet's mouth: its motion starts afresh, it leaves upward (the speed it
        // is given, logged), and gravity bends its arc.
        cooky.PallToDog();
        Assert.True(body.useGravity);
        Assert.Equal(Vector3.zero, body.velocity);
        string thrown;
        lock (logs)
        {
            thrown = logs.Last(l => l.Contains("PallToDog forceY:"));
        }
        Assert.True(float.Parse(thrown.Split("forceY:")[1].Split(',')[0], CultureInfo.InvariantCulture) > 0);

        // It reaches the pet: the treat is eaten.
        go.SendMessage("OnCollisionEnter", new Collision { collider = Head(pet) });
        Engine.Step(0.05f);
        Assert.Null(go.GetComponent<Cooky>());
    }

    [Fact]
    public void DiceRotatorFaderBarCursorAndTimedDestroyDoTheirWork()
    {
        TestHelpers.StartGlobal(server);
        Engine.Step(0.05f);

        // The dice rolls for half a second, shows the face asked for, then tells it.
        GameObject diceGo = new GameObject("dice");
        Animation animation = diceGo.AddComponent<Animation>();
        AnimationClip roll = new AnimationClip();
        roll.name = "roll";
        roll.length = 0.5f;
        animation.AddClip(roll, "roll");
        animation.clip = roll;
        RollDiceNum dice = diceGo.AddComponent<RollDiceNum>();
        Assert.False(diceGo.activeSelf);
        // The dice's prefab draws its faces on m_Texture.
        dice.m_Texture.gameObject.AddComponent<MeshRenderer>();
        // Told, it rolls again: the second roll tells its own face.
        object told = null;
        object toldAgain = null;
        dice.PlayAnim(3, side =>
        {
            told = side;
            dice.PlayAnim(5, again => toldAgain = again);
        });
        Assert.True(diceGo.activeSelf);
        Assert.Equal(TravelConst.V_SIDE_3, dice.m_Texture.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
        Engine.Run(0.2f);
        Assert.Null(told);
        Engine.Run(0.5f);
        Assert.Equal(3, told);
        Engine.Run(0.6f);
        Assert.Equal(5, toldAgain);

        // The rotator turns its object 3 degrees about z each physics step.
        GameObject wheel = new GameObject("wheel");
        wheel.AddComponent<RotateAllAround>();
        for (int frame = 0; frame < 10; frame++)
        {
            Engine.Step(0.05f);
        }
        Assert.Equal(30f, wheel.transform.localEulerAngles.z, 3);

        // The fader, begun for a second, takes the alpha of every material below it from 1 to 0.
        GameObject fader = new GameObject("fader");
        fader.AddComponent<MeshRenderer>();
        GameObject part = new GameObject("part");
        part.transform.parent = fader.transform;
        part.AddComponent<MeshRenderer>();
        GameObjectTweenAlpha.Begin(fader, 1f, 0f);
        GameObjectTweenAlpha fade = fader.GetComponent<GameObjectTweenAlpha>();
        Engine.Run(0.5f);
        Assert.InRange(part.GetComponent<Renderer>().material.color.a, 0.3f, 0.7f);
        Engine.Run(0.6f);
        Assert.Equal(0f, fader.GetComponent<Renderer>().material.color.a, 3);
        Assert.Equal(0f, part.GetComponent<Renderer>().material.color.a, 3);
        Assert.False(fade.enabled);

        // A bar hides its foreground, here a texture, at zero and shows it above.
        YxUIProgressBar bar = new GameObject("bar").AddComponent<YxUIProgressBar>();
        bar.foregroundWidget = new GameObject("fill").AddComponent<UITexture>();
        bar.value = 0f;
        Assert.False(bar.foregroundWidget.gameObject.activeSelf);
        bar.value = 0.5f;
        Assert.True(bar.foregroundWidget.gameObject.activeSelf);

        // The cursor takes an object and follows the touch with it.
        GameObject cursorGo = new GameObject("cursor");
        YxCursor cursor = cursorGo.AddComponent<YxCursor>();
        GameObject icon = new GameObject("icon");
        YxCursor.Set(icon);
        Assert.Same(cursorGo.transform, icon.transform.parent);
        Engine.SetTouches(new Touch { position = new Vector2(Screen.width / 4f, Screen.height / 2f) });
        Engine.Step(0.05f);
        Assert.Equal(cursor.uiCamera.ViewportToWorldPoint(new Vector3(0.25f, 0.5f, 0)), cursorGo.transform.position);
        YxCursor.Clear();
        Assert.Null(cursor.obj);

        // The timer calls back after its time and removes its object.
        GameObject timed = new GameObject("timed");
        WaitToDestroy wait = timed.AddComponent<WaitToDestroy>();
        wait.waitSecond = 1f;
        wait.param = "done";
        object called = null;
        wait.callback = param => called = param;
        Engine.Run(0.5f);
        Assert.Null(called);
        Assert.True(timed != null);
        Engine.Run(0.6f);
        Assert.Equal("done", called);
        Engine.Step(0.05f);
        Assert.True(timed == null);
    }
}
