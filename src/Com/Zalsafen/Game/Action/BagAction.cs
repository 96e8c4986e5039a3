using Com.Zalsafen.Common.Action;
using System.Collections;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "bag" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class BagAction : AbstractBaseAction
    {
        /// <summary>
        /// A player's bag (cmd "1": "bag_data" the whole bag, the player's own with "cell_cnt",
        /// the cells of each bag tab); clothes changed (cmd "4": the entries of the items worn
        /// anew); items deleted (cmd "3": the open bag shows the rest); an item used (cmd "5": one
        /// fewer of it, and "bag_data" the items it gave).
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            string myUserId = UserMgr.i.strMyUserId;
            BagDto bagDto = dto as BagDto;
            switch (dto.cmd)
            {
                case "1":
                    string userId = dto.GetSend<string>("t_user_id");
                    if (string.IsNullOrEmpty(userId) || userId == "0")
                    {
                        userId = myUserId;
                    }
                    BagMgr.i.ParseDataAndAddItem(dto.GetRecd<Hashtable>("bag_data"), userId, true, false, false);
                    if (userId == myUserId)
                    {
                        BagMgr.i.ParseBagGrid(dto.GetRecd<Hashtable>("cell_cnt"));
                    }
                    break;
                case "3":
                    if (bagDto != null && bagDto.delData != null)
                    {
                        foreach (BagItem item in bagDto.delData)
                        {
                            BagMgr.i.DeleteItem(item);
                        }
                    }
                    BagUI.FreshUI(GlobalParameters.CurLocation);
                    break;
                case "4":
                    BagMgr.i.ParseDataAndAddItem(dto.GetRecd<Hashtable>("bag_data"), myUserId, false, false, true);
                    break;
                case "5":
                    if (bagDto != null)
                    {
                        BagMgr.i.DecreaseItemNum(BagMgr.i.GetItemByItemIdIdx(bagDto.itemId, bagDto.idx));
                    }
                    BagMgr.i.ParseDataAndAddItem(dto.GetRecd<Hashtable>("bag_data"), myUserId, false, false, false);
                    break;
            }
        }
    }
}
