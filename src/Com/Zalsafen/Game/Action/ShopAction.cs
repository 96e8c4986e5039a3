using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "shop" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class ShopAction : AbstractBaseAction
    {
        /// <summary>
        /// An item bought (cmd "1"): the reply is the new bag entry, which joins the player's bag.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            if (dto.cmd == "1")
            {
                BagMgr.i.AddItem(dto.resposeJSON.RecdData);
            }
        }
    }
}
