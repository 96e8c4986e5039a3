/// <summary>
/// The tasks screen. For now only what MainUI calls.
/// </summary>
public class TaskUI : YxBaseUI
{
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TaskUI>(UILayerDef.MiddleLayer);
    }
}
