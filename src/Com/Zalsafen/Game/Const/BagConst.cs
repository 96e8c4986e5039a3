namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// The bag's fixed values. EXTEND_MONEY: the extra share of the coins a friend harvests from a
    /// placed item, by intimacy level from level 3 up (index = level - 3), as shown in the tip.
    /// </summary>
    public static class BagConst
    {
        public static string[] EXTEND_MONEY = new string[] { "10%", "20%", "30%", "40%", "50%" };
    }
}
