/// <summary>
/// The kinds of bag item whose use the bag tracks (BagItem.IsUsed), with the same numbers as
/// ItemTypes: Pet is worn by a pet, Paint and Facility are placed in a location.
/// </summary>
public enum ItemType
{
    Pet = 1,
    Paint = 4,
    Facility = 5,
}
