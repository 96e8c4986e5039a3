/// <summary>
/// What a shop item is paid with: gold (game money), bones (bought) or cash through the platform's
/// pay.
/// </summary>
public enum CurrencyType
{
    Gold = 1,
    Bone = 2,
    Cash = 3,
}
