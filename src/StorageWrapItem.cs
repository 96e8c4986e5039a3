using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// One pet of the pet storage screen (StorageUI): its name, level and where it is kept (in the
/// family storage, store 200, or carried).
/// </summary>
public class StorageWrapItem : YxWrapItemAttr
{
    public UILabel lbName;
    public UILabel lbLevel;
    public UILabel lbStore;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        StorageData row = (StorageData)data;
        GameTool.SetUILabelText(lbName, row.petData.m_NickName);
        GameTool.SetUILabelText(lbLevel, "Lv" + row.petData.level);
        GameTool.SetUILabelText(lbStore, row.curStoreType == 200 ? LocalLang.STORAGE : LocalLang.CARRY);
    }
}
