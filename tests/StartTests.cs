using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 5, jobs 1, 3, 4 and 5: the start, the exit on Escape, native callbacks and the sound players.
/// </summary>
[Collection("Engine")]
public class StartTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public StartTests()
    {
        // A data folder of its own: no account is saved there.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
        server.Stop();
    }

    [Fact]
    public void StartShowsTheLoadingScreenThenTheLoginScreen()
    {
        TestHelpers.ForgetSoundPlayers();
        Global global = TestHelpers.StartGlobal(server);
        Assert.Same(global, Global.i);

        // The first frame runs Global.Start: the loading screen opens (and asks for the handshake)
        // and the loading music plays.
        Engine.Step(0.05f);
        LoadUI load = UIParent.GetUI<LoadUI>();
        Assert.NotNull(load);
        Assert.Contains(Engine.Objects.SelectMany(go => go.GetComponents<AudioSource>()),
            source => source.isPlaying && source.loop && source.clip.name == "loading");

        // Handshake, root, then the automatic login: no account is saved, so it fails and the
        // login screen opens over the loading screen, whose bar has moved to the login step.
        Assert.True(TestHelpers.RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        Assert.Equal("20150403", Com.Zalsafen.Common.Data.BaseData.clientRwPathVer);
        Assert.True(TestHelpers.RunUntil(() => load.lab.text == "30%", 5));
        Assert.Equal(0.3f, load.loadProgressBg.fillAmount, 2);
        Assert.NotNull(UIParent.GetUI<LoadUI>());
    }

    [Fact]
    public void EscapeAsksAndConfirmingExits()
    {
        TestHelpers.StartGlobal(server);
        Engine.Step(0.05f);

        Engine.PressKey(KeyCode.Escape);
        TipParam tip = null;
        for (int frame = 0; frame < 10 && tip == null; frame++)
        {
            Engine.Step(0.05f);
            if (TipMgr.i.curTip != null && TipMgr.i.curTip.content == LocalLang.EXIT_GAME)
                tip = TipMgr.i.curTip;
            else
                TipMgr.i.curTip = null; // another tip, shown and passed over
        }
        Assert.NotNull(tip);
        Assert.False(Engine.QuitRequested);

        TipMgr.i.OnClickOK();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void NativeCallbackReachesThePlatformAndTextThatIsNotJsonIsDropped()
    {
        TestHelpers.StartGlobal(server);
        List<string> exceptions = new List<string>();
        Application.LogCallback onLog = (message, trace, type) =>
        {
            if (type == LogType.Exception)
                exceptions.Add(message);
        };
        Application.logMessageReceived += onLog;
        try
        {
            BaseDto received = null;
            NativeDto dto = GameBridge.dtoMgr.GetDto<NativeDto>();
            dto.uiCallback = d => received = d;
            YxPlat.CallNativeJSON("getToken", dto);
            GameObject native = GameObject.Find("Global");

            native.SendMessage("NativeCallBack", "not json");
            Assert.Null(received);
            Assert.Empty(exceptions);

            native.SendMessage("NativeCallBack", "{\"method\":\"getToken\",\"token\":\"t-1\"}");
            Assert.Same(dto, received);
            Assert.Equal("t-1", received.GetRecd<string>("token"));
            Assert.Empty(exceptions);
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
    }

    [Fact]
    public void SoundPlaysLoopsAndStopsTimedByUnityTimer()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        AudioClip clip = Resources.Load<AudioClip>("Audio/Sound/btn_xx");
        Assert.Equal(1f, clip.length);

        // A clip played once, its progress read by a timer every quarter second.
        AudioClipPlayer once = SoundPlayerFactory.GetSoundPlayer<AudioClipPlayer>(false);
        once.Play(clip, false);
        List<float> percents = new List<float>();
        UnityTimer timer = new UnityTimer(0.25f);
        timer.Elapsed += delta => percents.Add(once.PlayPercent());
        timer.Start();
        Engine.Run(0.6f);
        Assert.True(once.IsPlaying());
        Assert.Equal(new[] { 0.25f, 0.5f }, percents.Select(p => (float)Math.Round(p, 2)));
        Engine.Run(0.6f);
        Assert.False(once.IsPlaying());
        Assert.Equal(4, percents.Count);
        // Stopped, it ticks no more; stopped and started again within an interval, it ticks once
        // an interval.
        timer.Stop();
        Engine.Run(1f);
        Assert.Equal(4, percents.Count);
        timer.Start();
        Engine.Run(0.1f);
        timer.Stop();
        timer.Start();
        Engine.Run(0.6f);
        Assert.Equal(6, percents.Count);
        timer.Stop();

        // A player of another kind is not handed the idle one of this kind.
        Assert.IsType<OtherPlayer>(SoundPlayerFactory.GetSoundPlayer<OtherPlayer>(false));

        // A looping clip plays on until it is stopped.
        AudioClipPlayer loop = SoundPlayerFactory.GetSoundPlayer<AudioClipPlayer>(true);
        Assert.True(loop.Loop);
        loop.Play(clip, true);
        Engine.Run(3f);
        Assert.True(loop.IsPlaying());
        loop.Stop();
        Assert.False(loop.IsPlaying());
    }

    private class OtherPlayer : ISoundPlayer
    {
        public bool Loop { get; set; }

        public bool IsPlaying()
        {
            return false;
        }
    }
}
