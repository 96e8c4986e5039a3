/// <summary>
/// An entry of xml/cfg_pettype: a pet type, the name of its model's prefab (under
/// PetFactory's pets folder) and of its fur's texture (Texture/dogfur/).
/// </summary>
public class PetTypeData
{
    public int mId;
    public string mName = string.Empty;
    public string mPrefabName = string.Empty;
    public string furName = string.Empty;
}
