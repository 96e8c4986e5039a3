using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "login_reward" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class LoginAwardsAction : AbstractBaseAction
    {
        /// <summary>
        /// cmd "1": the player's state of the awards: the first-charge packages taken
        /// ("first_charge_pack_ids", their ids joined by "_"), the mask of the super-invite gifts
        /// taken ("super_invite_awards_index") and the friends invited ("invite_data": by user id,
        /// each with its "user_id", "index", "get_award_index" and "user_data");
        /// cmd "3": the first-charge package is taken (LoginAwardsData.haveGotChargeGift) and its
        /// items ("bag_data") are in the bag.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "1":
                    ParseAwardsData(dto);
                    break;
                case "3":
                    LoginAwardsMgr.i.data.haveGotChargeGift[((LoginAwardsDto)dto).monthRewarIdx] = true;
                    if (dto.resposeJSON.RecdHasKey("bag_data"))
                    {
                        BagMgr.i.ParseDataAndAddItem(dto.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId, false, false, false);
                    }
                    break;
            }
        }

        private void ParseAwardsData(BaseDto dto)
        {
            LoginAwardsData data = LoginAwardsMgr.i.data;
            foreach (int id in new System.Collections.Generic.List<int>(data.haveGotChargeGift.Keys))
            {
                data.haveGotChargeGift[id] = false;
            }
            foreach (string id in (dto.GetRecd<string>("first_charge_pack_ids") ?? string.Empty).Split('_'))
            {
                if (!CommonUtils.IsEmpty(id))
                {
                    data.haveGotChargeGift[CommonUtils.ParseInt(id)] = true;
                }
            }
            data.getSuperInviteAwardsIndex = dto.GetRecd<int>("super_invite_awards_index");
            Hashtable invites = dto.GetRecd<Hashtable>("invite_data");
            if (invites == null)
            {
                return;
            }
            data.invitedFriendsData.Clear();
            foreach (object value in invites.Values)
            {
                Hashtable table = value as Hashtable;
                InviteItemData friend = new InviteItemData();
                friend.userId = table.GetVal<string>("user_id");
                friend.index = table.GetVal<int>("index");
                friend.getAwardIndex = table.GetVal<int>("get_award_index");
                Hashtable userTable = table.GetVal<Hashtable>("user_data");
                if (userTable != null)
                {
                    friend.userData = UserMgr.i.ParseUserData(userTable, false);
                }
                data.invitedFriendsData[friend.userId] = friend;
            }
        }
    }
}
