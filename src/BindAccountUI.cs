/// <summary>
/// The screen that binds a name and password to the account. For now only what MainUI calls.
/// </summary>
public class BindAccountUI : YxBaseUI
{
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<BindAccountUI>(UILayerDef.MiddleLayer);
    }

    /// <summary>
    /// The callback given by SettingUI, to run once the account is bound.
    /// </summary>
    private static Com.Zalsafen.Common.Tool.CallFunc bindCallBack;

    /// <summary>
    /// Opened from SettingUI's account switch when no account is saved: callBack is to run once
    /// the account is bound.
    /// </summary>
    public static void OpenUI(Com.Zalsafen.Common.Tool.CallFunc callBack)
    {
        bindCallBack = callBack;
        OpenUI();
    }
}
