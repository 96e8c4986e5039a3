using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4, job 2: the handshake reply as HandShakeAction applies it.
/// </summary>
[Collection("Engine")]
public class HandShakeTests : System.IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);
    private readonly List<KeyValuePair<YxEventType, object>> raised = new List<KeyValuePair<YxEventType, object>>();

    public void Dispose()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    // The events the handshake raised for this request (the loading screen sends its own too).
    private List<YxEventType> EventsOf(object param)
    {
        List<YxEventType> events = new List<YxEventType>();
        lock (raised)
        {
            foreach (KeyValuePair<YxEventType, object> pair in raised)
            {
                if (pair.Value == param)
                {
                    events.Add(pair.Key);
                }
            }
        }
        return events;
    }

    private List<YxEventType> HandShake(YxClient client)
    {
        HandShakeDto dto = client.GetDto<HandShakeDto>();
        client.HandShake(dto);
        Assert.True(TestHelpers.RunUntil(() => EventsOf(dto).Count > 0, 10));
        return EventsOf(dto);
    }

    [Fact]
    public void HandShakeReplyIsAppliedAndVersionsAndStopServerRaiseTheirEvents()
    {
        YxClient client = TestHelpers.StartClient(server);
        foreach (YxEventType type in new[] { YxEventType.HANDSHAKE, YxEventType.UPDATEVER, YxEventType.UPDATEVERMUST, YxEventType.STOPSERVER })
        {
            YxEventType t = type;
            client.AddEventListener(t, p => { lock (raised) { raised.Add(new KeyValuePair<YxEventType, object>(t, p)); } });
        }

        // Same version as the server's ("1.0.0"): HANDSHAKE, with the cookies and the rw path version set.
        Assert.Equal(new[] { YxEventType.HANDSHAKE }, HandShake(client));
        Assert.Equal("101", client.httpManager.GetCookieVal("cookie_plat"));
        Assert.Equal("1", client.httpManager.GetCookieVal("cookie_game_id"));
        Assert.Equal("20150403", BaseData.clientRwPathVer);
        Assert.EndsWith("/20150403/", YxPlat.rwPath);

        // Same major, another version: an update is offered; another major: the update is a must.
        YxCfgMgr.i.yxCfgData.strVer = "1.2.0";
        Assert.Equal(new[] { YxEventType.UPDATEVER }, HandShake(client));
        // The offer pauses the game until the player answers it; declining carries on.
        Assert.True(TestHelpers.RunUntil(() => TipMgr.i.curTip != null, 5));
        TipMgr.i.OnClickCancel();
        YxCfgMgr.i.yxCfgData.strVer = "2.0.0";
        Assert.Equal(new[] { YxEventType.UPDATEVERMUST }, HandShake(client));

        // A stopped server says so in its reply: STOPSERVER, and the reply goes no further.
        HandShakeDto stopped = client.GetDto<HandShakeDto>();
        stopped.resposeJSON = new JSONObject();
        stopped.resposeJSON.AddRecv("ret_val", "0");
        stopped.resposeJSON.AddRecv("stop_server_msg", CommonUtils.Base64Encode("down for a while"));
        client.actionMgr.GetAction("handshake").DoProcess(stopped);
        Assert.Equal(new[] { YxEventType.STOPSERVER }, EventsOf(stopped.resposeJSON));
        Assert.Empty(EventsOf(stopped));
    }
}
