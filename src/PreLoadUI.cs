/// <summary>
/// The screen of the "Preload" level that Global.GC loads; on waking it runs the call left for it
/// (Global.GCData), once.
/// </summary>
public class PreLoadUI : YxBaseUI
{
    public static System.Action preAwakeCall;

    void Awake()
    {
        if (preAwakeCall != null)
        {
            System.Action call = preAwakeCall;
            preAwakeCall = null;
            call();
        }
    }
}
