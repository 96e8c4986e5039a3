using System;
using System.Diagnostics;
using System.Threading;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// The engine stand-in is static: the tests that run it share one collection, so they run one at a
/// time.
/// </summary>
[CollectionDefinition("Engine")]
public class EngineCollection
{
}

/// <summary>
/// Shared steps of the tests.
/// </summary>
public static class TestHelpers
{
    /// <summary>
    /// What Unity does when the first scene opens: the GameObject "Global" with its component
    /// (Awake runs at once), on a fresh engine whose prefabs hold their components (host's
    /// Prefabs); the client then talks to the given server.
    /// </summary>
    public static Global StartGlobal(GameServer.Server server)
    {
        // A fresh data folder, and no account file an earlier test left open in FileMgr.
        Engine.DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        FileMgr.i.LogoutGC();
        Engine.Reset();
        // The game's statics outlive the engine's reset: no sound player of the last start, and the
        // player is nowhere yet.
        ForgetSoundPlayers();
        Com.Zalsafen.Common.Tool.GlobalParameters.CurLocation = Location.None;
        Prefabs.Build();
        Global global = new GameObject("Global").AddComponent<Global>();
        PointAt(server);
        return global;
    }

    /// <summary>
    /// StartGlobal in a data folder of its own (no account saved), then lets the start settle: the
    /// login screen opens (the root is loaded and cfg.xml read again), and the client is pointed at
    /// the server again.
    /// </summary>
    public static Com.Zalsafen.Common.YxClient StartClient(GameServer.Server server)
    {
        Engine.DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        StartGlobal(server);
        Assert.True(RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        PointAt(server);
        return GameBridge.yxClient;
    }

    /// <summary>
    /// Points the client's HTTP requests at a server that was started and stopped: nothing listens
    /// there, so each request fails. PointAt(server) points them back.
    /// </summary>
    public static void PointAtNothing()
    {
        GameServer.Server dead = GameServer.Server.Start(0);
        dead.Stop();
        YxCfgMgr.i.yxCfgData.httpServer = dead.Url;
    }

    /// <summary>
    /// Points the client's servers at the stand-in server; cfg.xml names another port, and it is
    /// read again when the loading screen has loaded the root.
    /// </summary>
    public static void PointAt(GameServer.Server server)
    {
        YxCfgMgr.i.yxCfgData.httpServer = server.Url;
        YxCfgMgr.i.yxCfgData.loginServer = server.Url;
        YxCfgMgr.i.yxCfgData.payServer = server.Url;
        YxCfgMgr.i.yxCfgData.downServer = server.Url;
        YxCfgMgr.i.yxCfgData.findPwdServer = server.Url;
    }

    /// <summary>
    /// Forgets the sound players of an earlier game in this process: SoundPlayerFactory's pool and
    /// AudioFactory are static and outlive Engine.Reset, which destroys their players' objects.
    /// </summary>
    public static void ForgetSoundPlayers()
    {
        const System.Reflection.BindingFlags statics = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
        ((System.Collections.IDictionary)typeof(SoundPlayerFactory).GetField("m_player_dic", statics).GetValue(null)).Clear();
        typeof(AudioFactory).GetField("_i", statics).SetValue(null, null);
    }

    /// <summary>
    /// Runs frames of 1/30 s (the host's), letting real time pass for the network, until done
    /// holds or realSeconds have passed; returns done.
    /// </summary>
    public static bool RunUntil(Func<bool> done, float realSeconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < realSeconds)
        {
            Engine.Step(1f / 30f);
            Thread.Sleep(10);
        }
        return done();
    }

    /// <summary>
    /// From the start to the game entered: the login screen opens, the stand-in server's account
    /// u10001 logs in, and the loading carries on until the main screen is open.
    /// </summary>
    public static void EnterGame(GameServer.Server server)
    {
        StartGlobal(server);
        Assert.True(RunUntil(() => UIParent.GetUI<LoginUI>() != null, 10));
        // The root loaded has read cfg.xml again: the client points at the stand-in server anew.
        PointAt(server);
        LoginUI login = UIParent.GetUI<LoginUI>();
        login.OnClickBtnExist();
        login.inputAccount.value = "u10001";
        login.inputPWD.value = "p10001";
        login.OnClickBtnLogin();
        Assert.True(RunUntil(() => MainUI.i != null && GameBridge.yxClient.IsEnterGame, 15));
    }

    /// <summary>
    /// Runs frames (letting the network answer) until TipMgr shows a tip whose content starts with
    /// that text, passing the other tips over, and answers it with its ok button (a confirm runs
    /// its callback); false when none comes within five seconds.
    /// </summary>
    public static bool AnswerTip(string content)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 5)
        {
            Engine.Step(0.05f);
            TipParam tip = TipMgr.i.curTip;
            if (tip != null && tip.content.StartsWith(content))
            {
                TipMgr.i.OnClickOK();
                return true;
            }
            TipMgr.i.curTip = null;
            Thread.Sleep(5);
        }
        return false;
    }
}
