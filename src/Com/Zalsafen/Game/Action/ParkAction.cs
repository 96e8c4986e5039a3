using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "park" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class ParkAction : AbstractBaseAction
    {
        /// <summary>
        /// What the park's room tells (socket): other players in the room (cmd "2", "users": their
        /// records with their pets) are in the park with their pets; a player who left the room (cmd
        /// "3", "user_id") leaves the park.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "2":
                    foreach (UserData user in UserMgr.i.ParseUsers(dto.GetRecd<ArrayList>("users")))
                    {
                        ParkMgr.i.AddOtherPlayer(user);
                    }
                    break;
                case "3":
                    ParkMgr.i.RemovePlayer(dto.GetRecd<int>("user_id"));
                    break;
            }
        }
    }
}
