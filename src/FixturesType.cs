/// <summary>
/// The sub types (BaseItem.Sub) of the fixtures (ItemTypes.FIXTURES); the bar's own ones count as
/// bar goods (StdItem.isBar).
/// </summary>
public enum FixturesType
{
    DESK = 1,
    CHAIR = 2,
    BAR = 3,
    BARSTOOL = 4,
    STAGE = 5,
    STAGESEAT = 6,
}
