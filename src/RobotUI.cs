/// <summary>
/// The robots' screen (feeding and guarding robots), opened on the robot of the given kind. For now only what MainUI calls.
/// </summary>
public class RobotUI : YxBaseUI
{
    public static void OpenUI(string robotType)
    {
        UIParent.AddUIToLayer<RobotUI>(UILayerDef.MiddleLayer, robotType);
    }
}
