/// <summary>
/// Where a gift is sent from (GiftUI): HOME, to a player's home.
/// </summary>
public enum GiftType
{
    HOME,
}
