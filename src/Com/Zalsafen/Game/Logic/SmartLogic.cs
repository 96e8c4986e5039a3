using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The socket (SmartFox) steps of entering a room: log in to the zone, join the room, and
    /// disconnect; CallFunctions.SmartEventCall runs them as the socket events arrive.
    /// </summary>
    public class SmartLogic : ABaseLogic
    {
        /// <summary>
        /// The socket settings: zone and room to join.
        /// </summary>
        public SmartDto smartDto = new SmartDto();

        /// <summary>
        /// Logs in to the zone; param is key/value pairs sent with the login.
        /// </summary>
        public void Login(string userName, string pwd, string zone, params object[] param)
        {
            client.socketManager.Login(userName, pwd, zone, param);
        }

        public void JoinRoom()
        {
            client.socketManager.JoinRoom(smartDto.roomId);
        }

        public void Disconnect()
        {
            client.socketManager.DisConnect();
        }
    }
}
