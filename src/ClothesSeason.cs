/// <summary>
/// The season of a piece of clothing (StdItem.mClothSeason).
/// </summary>
public enum ClothesSeason
{
}
