/// <summary>
/// The gift package screen (MainUI opens it).
/// </summary>
public class GiftPackageUI : YxBaseUI
{
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<GiftPackageUI>(UILayerDef.MiddleLayer);
    }
}
