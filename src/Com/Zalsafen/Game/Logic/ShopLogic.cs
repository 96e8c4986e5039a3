using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The shop's requests (ShopUI).
    /// </summary>
    public class ShopLogic : ABaseLogic
    {
        /// <summary>
        /// Buys the dto's item with gold or bones; the reply goes to the dto's callbacks.
        /// </summary>
        public void BuyItem(ShopDto dto)
        {
            dto.msg = "shop";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }
    }
}
