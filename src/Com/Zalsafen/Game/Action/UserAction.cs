using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "user" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class UserAction : AbstractBaseAction
    {
        /// <summary>
        /// The player's record (cmd "1", LoadLogic.GetUserData) becomes UserMgr.MyUserData; a
        /// visited player's (cmd "4", UserMgr.VisitByUserId) becomes UserMgr.VisitData.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "1":
                    UserMgr.i.ParseUserData(dto.GetRecd<Hashtable>("user_data"), true);
                    break;
                case "4":
                    UserMgr.i.VisitData = UserMgr.i.ParseUserData(dto.GetRecd<Hashtable>("user_data"), false);
                    UserMgr.i.curVisitUserId = UserMgr.i.VisitData.userId;
                    break;
            }
        }
    }
}
