/// <summary>
/// The screen of the "Preload" level that Global.GC loads; on waking it runs the call left for it
/// (Global.GCData), once. Then the game starts again (CallFunctions: "restarts the game"): the
/// screens of the session left close and the loading screen opens, which asks for the login.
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

    void Start()
    {
        foreach (UnityEngine.Transform layer in transform.parent.parent)
        {
            foreach (UnityEngine.Transform ui in layer)
            {
                if (ui != transform)
                {
                    Destroy(ui.gameObject);
                }
            }
        }
        UIParent.AddUIToLayer<LoadUI>(UILayerDef.TopLayer);
        UIParent.RemoveUI<PreLoadUI>();
    }
}
