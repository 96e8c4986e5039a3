/*
 * Opens the change e-mail screen on the top layer, gives its title the current language's font and
 * text when it starts, and removes it with a click sound when closed.
 */
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The change e-mail screen, opened from the settings (SettingUI).
/// </summary>
public class ChgEmailUI : YxBaseUI
{
    public UILabel lbTitle;
    public UIInput iptEmail;

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<ChgEmailUI>(UILayerDef.TopLayer);
    }

    void Start()
    {
        // The title's font is set here and its text on the next line.
        FreshLanguage();
        lbTitle.text = LocalLang.CHG_EMAIL_TITLE;
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbTitle);
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<ChgEmailUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}
