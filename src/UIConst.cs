/// <summary>
/// Where the screens' prefabs live under Resources.
/// </summary>
public class UIConst
{
    public const string UI_PATH = "Prefab/UI/";

    /// <summary>
    /// The prefab path of a screen, e.g. "NoticeUI" gives "Prefab/UI/NoticeUI".
    /// </summary>
    public static string GetUIPath(string uiName)
    {
        return UI_PATH + uiName;
    }
}
