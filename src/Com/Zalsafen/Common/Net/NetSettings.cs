namespace Com.Zalsafen.Common.Net
{
    /// <summary>
    /// The device's network as last checked; READY means not checked yet.
    /// </summary>
    public enum NetSettings
    {
        READY,
        WIFI,
        GPRS_3G,
        TEMPORARILY_UN_REACHABLE,
        NOT_REACHABLE,
    }
}
