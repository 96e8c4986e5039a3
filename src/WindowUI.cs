using Com.Zalsafen.Game.Tool;

/// <summary>
/// Plain windows: a tip is shown in TipMgr's alert box.
/// </summary>
public class WindowUI
{
    public static void ShowTip(string text)
    {
        TipMgr.i.Alert(text);
    }
}
