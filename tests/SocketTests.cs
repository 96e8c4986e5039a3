using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 4, job 5: connect, log in and join a room through the SmartFox stand-in; an extension
/// request's response comes back to SmartEventAction and the dto's callback.
/// </summary>
[Collection("Engine")]
public class SocketTests : System.IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public void Dispose()
    {
        Engine.Reset();
        TestHelpers.ForgetSoundPlayers();
        server.Stop();
    }

    [Fact]
    public void SocketConnectsLogsInJoinsAndAnExtensionResponseReachesSmartEventAction()
    {
        // The park is entered at the end, with the player's pet: the player has logged in.
        TestHelpers.EnterGame(server);
        YxClient client = GameBridge.yxClient;
        List<SmartEvent> events = new List<SmartEvent>();
        client.AddEventListener(YxEventType.SMART_EVENT, p => events.Add((SmartEvent)((object[])p)[0]));

        // SmartEventAction raises each step; CallFunctions.SmartEventCall takes the next one.
        client.socketManager.Connect("127.0.0.1", 9933);
        Assert.True(TestHelpers.RunUntil(() => events.Contains(SmartEvent.EVENT_JOIN_ROOM), 10));
        Assert.Equal(new[] { SmartEvent.EVENT_CONNECT_SUCCESS, SmartEvent.EVENT_LOGIN_SUCCESS, SmartEvent.EVENT_JOIN_ROOM }, events);
        Assert.True(client.socketManager.IsConnected);

        BaseDto answered = null;
        BaseDto dto = client.GetDto<BaseDto>();
        dto.msg = "socket_event";
        dto.cmd = "1";
        dto.uiCallback = d => answered = d;
        client.SendSocket(dto);
        Assert.True(TestHelpers.RunUntil(() => answered != null, 10));
        Assert.Same(dto, answered);
        Assert.True(answered.IsSuccess);
        Assert.Equal(answered.GetSend<int>("req_id"), answered.GetRecd<int>("req_id"));
    }
}
