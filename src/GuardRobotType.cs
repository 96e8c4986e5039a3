/// <summary>
/// The guard robot the player has hired (UserData.guardRobotType): while it is at work, strangers
/// (players who are not friends) may not take the coins of the house's items.
/// </summary>
public enum GuardRobotType
{
    None = 0,
    Prevent_Stranger = 1,
    Prevent_Stranger_Pick_Coin = 2,
}
