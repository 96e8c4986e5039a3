using Com.Zalsafen.Game.Manager;

/// <summary>
/// An event point of the travel map (the travel level holds one at each map position of
/// TravelScenePos): a tap on it tells TravelMgr the player is there.
/// </summary>
public class TravelMarkPoint : ItemBaseFG
{
    public int mapId;

    public override bool CallOnTap()
    {
        TravelMgr.i.OnTapMark(mapId);
        return true;
    }
}
