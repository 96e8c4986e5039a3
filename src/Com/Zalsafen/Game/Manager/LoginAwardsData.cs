using System.Collections.Generic;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The player's state of the awards of LoginAwardsMgr (LoginAwardsMgr.data, shown by
    /// LoginAwardsUI.mAwardData).
    /// </summary>
    public class LoginAwardsData
    {
        /// <summary>
        /// Whether each first-charge package (ChargeAwardsProp.id) has been taken; every package of
        /// cfg_charge_awards has its entry.
        /// </summary>
        public Dictionary<int, bool> haveGotChargeGift = new Dictionary<int, bool>();

        /// <summary>
        /// The friends the player invited, by user id.
        /// </summary>
        public Dictionary<string, InviteItemData> invitedFriendsData = new Dictionary<string, InviteItemData>();

        /// <summary>
        /// The super-invite gifts taken, as a mask of their ids.
        /// </summary>
        public int getSuperInviteAwardsIndex;
    }
}
