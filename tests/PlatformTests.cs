using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4, job 3: the configured platform; its pay goes to the native bridge, which never answers
/// paid.
/// </summary>
[Collection("Engine")]
public class PlatformTests : System.IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private readonly List<string> nativeCalls = new List<string>();

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        if (message.StartsWith("[NativeToolkit] callNativeJSON "))
        {
            lock (nativeCalls)
            {
                nativeCalls.Add(message);
            }
        }
    }

    private bool NativeCalled(string realMethod)
    {
        lock (nativeCalls)
        {
            return nativeCalls.Exists(m => m.Contains("\"method\":\"" + realMethod + "\""));
        }
    }

    [Fact]
    public void ConfiguredPlatformPaysThroughTheNativeBridgeAndIsNotReportedPaid()
    {
        Application.logMessageReceived += OnLog;
        TestHelpers.StartClient(server);
        Global global = Global.i;
        YxClient client = GameBridge.yxClient;
        List<object> paid = new List<object>();
        client.AddEventListener(YxEventType.PAY_SUCCESS, paid.Add);

        // cfg.xml's plat code 101 is the plain platform: the game's own login, pay through native.
        IPlatform platform = YxPlat.GetCurrentPlatform();
        Assert.IsType<AndroidNormalPlatform>(platform);
        Assert.False(platform.PlatLogin());
        Assert.True(NativeCalled("init"));

        NativePayParam param = new NativePayParam();
        param.itemId = "70100101";
        param.itemName = "bone";
        param.itemPrice = 6;
        param.userid = "7";
        ((AndroidNormalPlatform)platform).DoPay(param);
        Assert.True(NativeCalled("payChoose"));

        // The bridge never answers; a pay result that is not a success changes nothing either.
        global.NativeCallBack("{\"method\":\"pay\",\"pay_type\":\"2\"}");
        Engine.Run(3f);
        Assert.Empty(paid);
    }
}
