/*
 * Family shop panel. Start fills the title, the description and the two bone balances once. Show
 * stores the family info, activates the panel and fills the item slots from the current family's
 * shop data.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class FamilyShopUI : YxBaseUI
{
    private FamilyInfoData infoData;

    public UILabel lblTitle;
    public UILabel lblDes;
    public UILabel lblBone;
    // 绑定骨头
    public UILabel lblBindBone;
    public FamilyShopItem[] items;

    void Start()
    {
        FreshLanguage();

        lblTitle.text = LocalLang.SHOP;
        lblDes.text = LocalLang.FAMILY_SHOP_DES;
        lblBone.text = UserMgr.i.MyUserData.moneyData.Bone.ToString();
        lblBindBone.text = UserMgr.i.MyUserData.moneyData.BindBone.ToString();
    }


    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, this.gameObject);
        FreshItems();
    }

    public void FreshItems()
    {
        int index =0;
        // Keys go to slots in dictionary order, read from the family info held by FamilyMgr rather
        // than the one passed to Show. The items array needs at least as many slots as there are
        // keys, and unused slots keep what they showed before.
        foreach (string itemid in FamilyMgr.i.GetMyFamilyInfoData().shopDataDict.Keys)
        {
            items[index].SetItemId(itemid);
            index ++;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lblTitle, lblBone, lblBindBone });
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        if (!dto.IsSuccess)
        {
            return;
        }
    }

}
