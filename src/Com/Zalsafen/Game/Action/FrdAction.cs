using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "frd" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class FrdAction : AbstractBaseAction
    {
        /// <summary>
        /// The friend list (cmd "1") is kept by FrdMgr; an added friend (cmd "2") or blacklisted
        /// player (cmd "4"), the t_user_id sent, joins its list.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "1":
                    FrdMgr.i.ParseFrdList(dto);
                    break;
                case "2":
                    FrdMgr.i.AddFrd(dto.resposeJSON.GetSend<int>("t_user_id"));
                    break;
                case "4":
                    FrdMgr.i.AddBlack(dto.resposeJSON.GetSend<int>("t_user_id"));
                    break;
            }
        }
    }
}
