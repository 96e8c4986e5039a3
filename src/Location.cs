/// <summary>
/// The place the player is in (GlobalParameters.CurLocation).
/// </summary>
public enum Location
{
    None,
    Lobby,
    Lobby2,
    BathRoom,
    BedRoom,
    Yard,
    Street,
    Park,
    Travel,
    Race,
    Beauty,
    CharmShowTime,
}
