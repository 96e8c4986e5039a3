/// <summary>
/// The rank of a piece of clothing (StdItem.mClothRank).
/// </summary>
public enum ClothesLevel
{
}
