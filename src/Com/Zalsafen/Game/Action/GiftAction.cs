using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "gift" (Global.BindActions, GiftDto); the reply then reaches the
    /// dto's callbacks through AbstractBaseAction.
    /// </summary>
    public class GiftAction : AbstractBaseAction
    {
        /// <summary>
        /// Any reply's gift_list holds the gifts newer than max_id, which GiftMgr keeps. A gift sent
        /// (cmd "2") spends one of its item; a gift deleted (cmd "4") is dropped; a gift taken (cmd
        /// "5") is dropped and its item, the reply's bag entry, joins the bag; a gift answered (cmd
        /// "6") or marked (cmd "7") is read.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            GiftMgr.i.ParseGiftList(dto.GetRecd<ArrayList>("gift_list"));
            int id = dto.GetSend<int>("id");
            switch (dto.cmd)
            {
                case "2":
                    BagItem item = BagMgr.i.GetDataByItemId(dto.GetSend<string>("item_id"));
                    if (item != null)
                    {
                        BagMgr.i.DecreaseItemNum(item);
                    }
                    break;
                case "4":
                    GiftMgr.i.RemoveGift(id);
                    break;
                case "5":
                    GiftMgr.i.RemoveGift(id);
                    if (dto.resposeJSON.RecdHasKey("idx"))
                    {
                        BagMgr.i.AddItem(dto.resposeJSON.RecdData);
                    }
                    break;
                case "6":
                case "7":
                    GiftData gift = GiftMgr.i.GetGift(id);
                    if (gift != null)
                    {
                        gift.isRead = true;
                    }
                    break;
            }
        }
    }
}
