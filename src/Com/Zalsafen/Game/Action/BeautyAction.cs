using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "bty" (Global.BindActions, BeautyLogic); the reply then reaches
    /// the dto's callbacks through AbstractBaseAction.
    /// </summary>
    public class BeautyAction : AbstractBaseAction
    {
        /// <summary>
        /// A vote (cmd "3") spends one of the item it was cast with (item_id at bag index idx).
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            if (dto.cmd == "3")
            {
                BagItem item = BagMgr.i.GetItemByItemIdIdx(dto.GetSend<string>("item_id"), dto.GetSend<ulong>("idx"));
                if (item != null)
                {
                    BagMgr.i.DecreaseItemNum(item);
                }
            }
        }
    }
}
