/// <summary>
/// The sub type of a furniture item that the market can show as a model: a house paint or a street
/// paint.
/// </summary>
public enum ItemFurnitrueType
{
    Paint = 1,
    StreetPaint = 2,
}
