using Com.Zalsafen.Game.Tool;

/// <summary>
/// The gift screen, opened for the player a gift goes to (PhbUI's rows): it names the receiver.
/// </summary>
public class GiftUI : YxBaseUI
{
    public UILabel lbTitle;
    public UILabel lbReceiver;

    private static GiftType m_type;
    private static UserData m_user;

    public static void Open(GiftType type, UserData user)
    {
        m_type = type;
        m_user = user;
        UIParent.AddUIToLayer<GiftUI>(UILayerDef.MiddleLayer);
    }

    void Start()
    {
        FreshLanguage();
        lbTitle.text = LocalLang.SEND_GIFT;
        lbReceiver.text = m_user == null ? string.Empty : m_user.m_NickName;
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbTitle, lbReceiver);
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<GiftUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}
