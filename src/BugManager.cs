using Com.Zalsafen.Common.Tool;

/// <summary>
/// Reports a fault found at run time; it goes to the error log.
/// </summary>
public class BugManager
{
    public static void ShowBug(string bug)
    {
        DebugTool.LogError("[BugManager.ShowBug] ", bug);
    }
}
