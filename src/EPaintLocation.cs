/// <summary>
/// The locations of a placed item (BagItem.location) with a meaning of their own: InBag is no
/// location, the item is back in the bag.
/// </summary>
public static class EPaintLocation
{
    public const Location InBag = Location.None;
}
