namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// One VIP level of cfg_Vip (VipMgr): the level and the text of its privileges.
    /// </summary>
    public class VipItem
    {
        public int nLv;
        public string strPrivilege;
    }
}
