/// <summary>
/// One destination of MainUI's goto menu: the sprite of its button and the place it leads to.
/// </summary>
public class GotoElementData
{
    public string spriteName;
    public Location location;

    public GotoElementData(string spriteName, Location location)
    {
        this.spriteName = spriteName;
        this.location = location;
    }
}
