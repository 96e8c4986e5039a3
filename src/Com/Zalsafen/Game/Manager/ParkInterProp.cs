namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// A prop of the park's interactions (an entry of park_cfg, ParkMgr.GetParkInterProp): its id
    /// and what it costs, in bones.
    /// </summary>
    public class ParkInterProp
    {
        public int id;
        public int cost;
    }
}
