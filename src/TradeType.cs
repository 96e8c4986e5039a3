/// <summary>
/// The market's tabs: item listings, pet listings and the player's own listings. ITEMS and PETS are
/// also the trade_type of a listing as the server knows it; MYITEM (3) asks for one's own.
/// </summary>
public enum TradeType
{
    ITEMS = 1,
    PETS = 2,
    MYITEM = 3,
}
