using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The player's family: its name, level, money, liveness and members as the server last sent them,
/// with its tree (FamilyTreeUI, a screen of its own) and its storage, shop and upgrade panels.
/// </summary>
public class FamilyProfileUI : YxBaseUI
{
    private static FamilyProfileUI _i;

    public UILabel lbName;
    public UILabel lbLv;
    public UILabel lbMoney;
    public UILabel lbLiveness;
    public UILabel lbMemNum;

    public FamilyStorageUI storageUI;
    public FamilyShopUI shopUI;
    public FamilyUpgradeUI upgradeUI;

    public static FamilyProfileUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<FamilyProfileUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        _i = this;
        GameTool.SetActive(false, storageUI.gameObject, shopUI.gameObject, upgradeUI.gameObject);
    }

    void Start()
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().GetMyFamilyInfo(dto);
    }

    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsSuccess && FamilyMgr.i.GetMyFamilyInfoData() != null)
        {
            FreshFamilyInfo(FamilyMgr.i.GetMyFamilyInfoData());
        }
    }

    public void FreshFamilyInfo(FamilyInfoData infoData)
    {
        GameTool.SetUILabelText(lbName, infoData.name);
        GameTool.SetUILabelText(lbLv, infoData.familyLv.ToString());
        GameTool.SetUILabelText(lbMoney, infoData.donateMoney.ToString());
        GameTool.SetUILabelText(lbLiveness, infoData.liveness.ToString());
        GameTool.SetUILabelText(lbMemNum, infoData.memNub.ToString());
    }

    /// <summary>
    /// The tree opens as a screen of its own; this one is hidden until it closes.
    /// </summary>
    public void OnClickTree()
    {
        if (FamilyMgr.i.GetMyFamilyInfoData() == null)
        {
            return;
        }
        UIParent.AddUIToLayer<FamilyTreeUI>(UILayerDef.MiddleLayer);
        gameObject.SetActive(false);
    }

    public void OnClickStorage()
    {
        if (FamilyMgr.i.GetMyFamilyInfoData() != null)
        {
            storageUI.Show(FamilyMgr.i.GetMyFamilyInfoData());
        }
    }

    public void OnClickShop()
    {
        if (FamilyMgr.i.GetMyFamilyInfoData() != null)
        {
            shopUI.Show(FamilyMgr.i.GetMyFamilyInfoData());
        }
    }

    public void OnClickUpgrade()
    {
        if (FamilyMgr.i.GetMyFamilyInfoData() != null)
        {
            upgradeUI.Show(FamilyMgr.i.GetMyFamilyInfoData());
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<FamilyProfileUI>();
    }
}
