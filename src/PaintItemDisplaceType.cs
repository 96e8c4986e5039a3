/// <summary>
/// How a placed item is set down (BagItem.displaceType).
/// </summary>
public enum PaintItemDisplaceType
{
}
