/// <summary>
/// The pet storage screen. For now only what MainUI calls.
/// </summary>
public class StorageUI : YxBaseUI
{
    public static void OpenUI(bool bIsOpenSelfUI)
    {
        UIParent.AddUIToLayer<StorageUI>(UILayerDef.MiddleLayer);
    }
}
