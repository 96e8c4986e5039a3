using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4, job 1: a request sent through a logic, its reply through the action of its msg to the
/// dto's UI callback; a send that fails ends in NET_ENABLE; DoPreProcess's ret_val cases.
/// </summary>
[Collection("Engine")]
public class HttpTests : System.IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    [Fact]
    public void LogicRequestIsAnsweredThroughItsActionAndAFailedSendEndsInNetEnable()
    {
        YxClient client = TestHelpers.StartClient(server);
        List<object> paid = new List<object>();
        client.AddEventListener(YxEventType.PAY_SUCCESS, paid.Add);

        // PayLogic sends msg "pay" cmd "8"; PayAction raises PAY_SUCCESS, then the UI callback runs.
        BaseDto answered = null;
        PayDto dto = client.GetDto<PayDto>();
        dto.uiCallback = d => answered = d;
        client.GetLogic<PayLogic>().PayWebQQPayOk(dto);
        Assert.True(TestHelpers.RunUntil(() => answered != null, 10));
        Assert.Same(dto, answered);
        Assert.True(answered.IsSuccess);
        Assert.Same(dto, Assert.Single(paid));
        // The server echoes what it was sent: msg, cmd and the req_id the client gave the request.
        Assert.Equal("pay", answered.GetRecd<string>("msg"));
        Assert.Equal("8", answered.GetRecd<string>("cmd"));
        Assert.True(answered.GetSend<int>("req_id") > 0);
        Assert.Equal(answered.GetSend<int>("req_id"), answered.GetRecd<int>("req_id"));

        // Nothing listens where the pay server now points: the request is tried 6 times, then
        // NET_ENABLE hands it to its action as a reply the server never gave.
        GameServer.Server dead = GameServer.Server.Start(0);
        dead.Stop();
        YxCfgMgr.i.yxCfgData.payServer = dead.Url;
        List<object> netEnable = new List<object>();
        client.AddEventListener(YxEventType.NET_ENABLE, netEnable.Add);
        BaseDto failed = null;
        PayDto lost = client.GetDto<PayDto>();
        lost.uiCallback = d => failed = d;
        client.GetLogic<PayLogic>().PayWebQQPayOk(lost);
        Assert.True(TestHelpers.RunUntil(() => failed != null, 20));
        JSONObject json = (JSONObject)Assert.Single(netEnable);
        Assert.Equal(6, json.GetSend<int>("try_cnt"));
        Assert.False(failed.IsSuccess);
        Assert.False(failed.IsFail);
        Assert.Single(paid);

        // The session-level ret_val codes raise their events and stop the reply there.
        List<YxEventType> raised = new List<YxEventType>();
        foreach (YxEventType type in new[] { YxEventType.COLLAPSE, YxEventType.NO_ROOM_INFO, YxEventType.OTHER_DEVICE_LOGIN, YxEventType.OFFLINE })
        {
            YxEventType t = type;
            client.AddEventListener(t, p => raised.Add(t));
        }
        foreach (string retVal in new[] { "10000", "404", "99", "98", "97" })
        {
            JSONObject reply = new JSONObject();
            reply.AddRecv("ret_val", retVal);
            Assert.True(client.httpManager.DoPreProcess(reply));
        }
        // A success goes on to its action and raises none.
        JSONObject success = new JSONObject();
        success.AddRecv("ret_val", "0");
        Assert.False(client.httpManager.DoPreProcess(success));
        Assert.Equal(new[] { YxEventType.COLLAPSE, YxEventType.NO_ROOM_INFO, YxEventType.NO_ROOM_INFO, YxEventType.OTHER_DEVICE_LOGIN, YxEventType.OFFLINE }, raised);
    }
}
