/// <summary>
/// The magic mirror (a tap on the find coin of the mirror item in the player's own room, once
/// confirmed).
/// </summary>
public class MagicalMirrorUI : YxBaseUI
{
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<MagicalMirrorUI>(UILayerDef.MiddleLayer);
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<MagicalMirrorUI>();
    }
}
