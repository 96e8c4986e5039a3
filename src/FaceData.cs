/// <summary>
/// One emoticon of xml/faceCfg (FacePrototypeTable).
/// </summary>
public class FaceData
{
    public int id;
    public string name;
    public string iconName;
}
