namespace Com.Zalsafen.Common.Net
{
    /// <summary>
    /// Whether the server has answered.
    /// </summary>
    public enum NetState
    {
        UNABLE,
        ENABLE,
    }
}
