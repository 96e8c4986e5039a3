using Com.Zalsafen.Common.Action;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "ping_pong", the minute ping (Global.PingPong1Min): the reply
    /// goes on to the ping's UI callback (CallFunctions.PingPongUICallBack), and the money it
    /// carries to the user's data (CallFunctions.DoProcessEnd).
    /// </summary>
    public class PingPongAction : AbstractBaseAction
    {
    }
}
