namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// What a family position may do (FamilyMgr.MeetMyPower): the ids of the entries of
    /// cfg_family_power.
    /// </summary>
    public enum FamilyPowerEnum
    {
        Upgrade = 1,
        SET_STORAGE_LIMIT = 2,
        OPEN_STORAGE = 3,
    }
}
