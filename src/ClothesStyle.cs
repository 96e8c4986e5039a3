/// <summary>
/// The style of a piece of clothing (StdItem.mClothStyle).
/// </summary>
public enum ClothesStyle
{
}
