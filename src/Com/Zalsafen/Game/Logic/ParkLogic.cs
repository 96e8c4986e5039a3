using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// Requests of the park (msg "park", ParkAction).
    /// </summary>
    public class ParkLogic : ABaseLogic
    {
        /// <summary>
        /// Uses an interaction prop, paid for before (ParkInterUI.DecreaseUserMoney).
        /// </summary>
        public void UseInterItem(ParkDto dto)
        {
            dto.msg = "park";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }
    }
}
