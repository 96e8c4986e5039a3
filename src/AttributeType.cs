/// <summary>
/// The care values an item raises (StdItem.attributeType): hunger, thirst, cleanliness, mood, and
/// their combinations.
/// </summary>
[System.Flags]
public enum AttributeType
{
    Hanger = 1,
    Thirsty = 2,
    Cleanliness = 4,
    Mood = 8,
    Hanger_Thirsty = Hanger | Thirsty,
    Hanger_Cleanliness = Hanger | Cleanliness,
    Hanger_Thirsty_Cleanliness_Mood = Hanger | Thirsty | Cleanliness | Mood,
}
