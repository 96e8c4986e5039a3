namespace Com.Zalsafen.Game.Tool
{
    /// <summary>
    /// How a tip is shown.
    /// </summary>
    public enum TipLevel
    {
        TIP,
    }
}
