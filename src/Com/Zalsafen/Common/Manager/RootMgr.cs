namespace Com.Zalsafen.Common.Manager
{
    /// <summary>
    /// The resource root: the update version the server announces at the handshake.
    /// </summary>
    public class RootMgr
    {
        public int serverUpdResVer;
    }
}
