namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// One super-invite gift of xml/cfg_super_invite_awards: num of the item item_id once
    /// minMatchNum invited friends have reached level. Its id is a bit of the taken gifts' mask
    /// (LoginAwardsData.getSuperInviteAwardsIndex): 1, 2, 4...
    /// </summary>
    public class SuperInviteAwardsProp
    {
        public int id;
        public string item_id = string.Empty;
        public int num;
        public int level;
        public int minMatchNum;
    }
}
