/// <summary>
/// The gift package screen. For now only what MainUI calls.
/// </summary>
public class GiftPackageUI : YxBaseUI
{
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<GiftPackageUI>(UILayerDef.MiddleLayer);
    }
}
