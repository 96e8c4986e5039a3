/// <summary>
/// How a shop item is sold, as flags: new, limited in count (sold out when none is left), limited
/// in time.
/// </summary>
[System.Flags]
public enum ShopItemSaleType
{
    Null = 0,
    New = 1,
    SaleOut = 2,
    SaleTime = 4,
}
