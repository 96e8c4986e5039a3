using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The award requests (msg "login_reward", LoginAwardsAction).
    /// </summary>
    public class LoginAwardsLogic : ABaseLogic
    {
        public const string MSG = "login_reward";

        /// <summary>
        /// Asks for the player's state of the awards (cmd "1", LoginAwardsUI).
        /// </summary>
        public void ReqGetAwardsData(LoginAwardsDto dto)
        {
            dto.msg = MSG;
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Takes the first-charge package dto.monthRewarIdx (cmd "3").
        /// </summary>
        public void ReqGetChargeGifts(LoginAwardsDto dto)
        {
            dto.msg = MSG;
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Takes the super-invite gift dto.superAwardIndex (cmd "6").
        /// </summary>
        public void ReqGetSuperInviteGift(LoginAwardsDto dto)
        {
            dto.msg = MSG;
            dto.cmd = "6";
            SendHTTPRequest(dto);
        }
    }
}
