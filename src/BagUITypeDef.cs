/// <summary>
/// The tabs of the bag (BagUI.gNowType): food and care items, clothes, and the items placed in the
/// house, the rooms or the yard.
/// </summary>
public enum BagUITypeDef
{
    FEED,
    DRESS,
    PAINT,
    PAINT_HOUSE,
    PAINT_YARD,
}
