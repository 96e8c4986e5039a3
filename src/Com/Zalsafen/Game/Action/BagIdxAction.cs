using Com.Zalsafen.Common.Action;
using System.Collections;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "bag_idx" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class BagIdxAction : AbstractBaseAction
    {
        /// <summary>
        /// The sold counts of the shop items limited in count (cmd "1": "bag_idx_data", each item
        /// id's count); the open shop shows them.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            if (dto.cmd == "1")
            {
                BagIdxMgr.i.ParseData(dto.GetRecd<Hashtable>("bag_idx_data"));
                if (ShopUI.i != null)
                {
                    ShopUI.i.FreshShop();
                }
            }
        }
    }
}
