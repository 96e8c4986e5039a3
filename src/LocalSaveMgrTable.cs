using Com.Zalsafen.Common.Tool;

/// <summary>
/// What the client keeps between runs in the player preferences: the resource version (wgtRes).
/// Read when first asked for, written by Save.
/// </summary>
public class LocalSaveMgrTable
{
    public class ResVersion
    {
        public string version;
    }

    private const string WGT_RES_VERSION = "wgtRes.version";

    private static LocalSaveMgrTable _instance;

    public ResVersion wgtRes = new ResVersion();

    public static LocalSaveMgrTable Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalSaveMgrTable();
                _instance.wgtRes.version = UnityTools.GetPlayerPrefsString(WGT_RES_VERSION);
            }
            return _instance;
        }
    }

    public void Save()
    {
        UnityTools.SetPlayerPrefsStr(WGT_RES_VERSION, wgtRes.version);
    }
}
