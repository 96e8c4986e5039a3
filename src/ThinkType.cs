/// <summary>
/// What a pet's thought bubble (ThinkUI) shows: it is sick, or it needs food, water, a bath or joy.
/// </summary>
public enum ThinkType
{
    Sick,
    Food,
    Water,
    Bath,
    Joy,
}
