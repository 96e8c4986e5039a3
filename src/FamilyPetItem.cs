using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// One pet of the family storage's lists (FamilyStorageUI): its name; a click moves it to the other
/// list.
/// </summary>
public class FamilyPetItem : YxWrapItemAttr
{
    public UILabel lbName;

    private PetData data;

    public PetData GetData()
    {
        return data;
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        this.data = (PetData)data;
        GameTool.SetUILabelText(lbName, this.data.m_NickName);
    }

    public void OnClickItem()
    {
        GetComponentInParent<FamilyStorageUI>().OnClickItem(this);
    }
}
