/*
 * Same flow as the family level upgrade, but for the family storage, with levels from FamilyMgr's
 * storage table. It shows the cell counts, the money cost and the family level the next storage
 * level needs. The button checks for top level, permission, donated money and family level, then
 * confirms. On confirm only the money is taken from the cached record before FamilyLogic sends the
 * request. FreshUI refunds it on failure or, for command 27, alerts and redraws.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;


public class FamilyUpgradeStorageItem : YxBaseUI
{
    public GameObject btnUpgrade;
    public UISprite sprBg;
    public UILabel lbIntroduce;
    public UILabel lbLv;
    public UILabel lbToLv;
    public UILabel lbCellNum;
    public UILabel lbCurCellNum;
    public UILabel lbToCellNum;
    public UILabel lbCost;
    public UILabel lbMoney;
    public UILabel lbFamilyLv;
    public UILabel lbNeedFamilyLv;
    private FamilyInfoData infoData;
    private FamilyStorageLevel curLevel;
    /// <summary>
    /// As in the family item, toLevel holds the same object as curLevel at the top level, which
    /// OnClickBtn uses to refuse the upgrade.
    /// </summary>
    private FamilyStorageLevel toLevel;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
    

        FreshInfo(infoData);
    }

    public void FreshInfo(FamilyInfoData infoData)
    {
        curLevel = Com.Zalsafen.Game.Manager.FamilyMgr.i.GetFamilyStorageLevel(infoData.storageLv);
        // An unknown storage level is logged and the item hidden, with the labels left as they
        // were.
        if (curLevel == null)
        {
            Com.Zalsafen.Common.Tool.DebugTool.LogError("=======================不存在的等级" + infoData.storageLv);
            GameTool.SetActive(false, gameObject);
            return;
        }

        if (curLevel.isTop)
        {
            toLevel = curLevel;
        }
        else
        {
            toLevel = Com.Zalsafen.Game.Manager.FamilyMgr.i.GetFamilyStorageLevel(infoData.storageLv + 1);
        }

        lbLv.text = curLevel.id.ToString();
        lbToLv.text = toLevel.id.ToString();
        lbCurCellNum.text = curLevel.cellNum.ToString();
        lbToCellNum.text = toLevel.cellNum.ToString();
        lbMoney.text = toLevel.money.ToString();
        // The family level the next storage level needs, compared with infoData.familyLv on click.
        lbFamilyLv.text = toLevel.familyLv.ToString();
    }

    void Start()
    {
        FreshLanguage();
        lbCost.text = LocalLang.COST;
        lbNeedFamilyLv.text = LocalLang.NEEED_FAMILY;
        lbCellNum.text = LocalLang.CELLL_NUM;
        lbIntroduce.text = LocalLang.UPGRADE_STORAGE;
        GameTool.SetBtnLabelTxt(btnUpgrade, LocalLang.VIP.VIP_UPD);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbCost, lbIntroduce, lbFamilyLv, lbNeedFamilyLv, lbLv, lbCellNum, lbCurCellNum, lbMoney, lbToLv, lbToCellNum);
        GameTool.SetBtnFont(btnUpgrade);
    }

    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        if (btnUpgrade == btn)
        {
            if (curLevel == toLevel)
            {
                TipMgr.i.Alert(LocalLang.IS_TOP_LEVEL);
                return;
            }
            if (!Com.Zalsafen.Game.Manager.FamilyMgr.i.MeetMyPower(FamilyPowerEnum.Upgrade))
            {
                TipMgr.i.Alert(LocalLang.POWER_LACK);
                return;
            }
            // Family level is only a requirement: a next level needing 800 money and family level
            // 3 is refused for a level-2 family, even with enough money.
            if (infoData.donateMoney < toLevel.money || infoData.familyLv < toLevel.familyLv)
            {
                TipMgr.i.Alert(string.Format(LocalLang.LACK_CONDITION+"\n"+LocalLang.FAMILY_UPGRADE_STORAGE_CONDITION, toLevel.money, toLevel.familyLv));
                return;
            }

            TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_UPGRADE_STORAGE, toLevel.money), CallBackUpgrade, null);
        }
    }

    public override void FreshUI(Com.Zalsafen.Common.Dto.BaseDto dto)
    {
        base.FreshUI(dto);
        if (!dto.IsSuccess)
        {
            // The upgrade did not happen: the funds deducted for it are given back.
            infoData.donateMoney += toLevel.money;
            return;
        }

        switch (dto.cmd)
        {
            case "27": 
                {
                    TipMgr.i.Alert(LocalLang.VIP.VIP_UPD_SUCCESS);
                    // Redraws from the same cached record, so the new level shows only if its
                    // storageLv has changed.
                    FreshInfo(infoData);
                }
                break;
        }
    }

    private void CallBackUpgrade(object param)
    {
        // Only funds are deducted locally (FreshUI gives them back on failure). The request
        // carries the current storage level.
        infoData.donateMoney -= toLevel.money;
        var dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        dto.familyStorageLv = infoData.storageLv;
        dto.uiCallback = FreshUI;
        GetLogic<Com.Zalsafen.Game.Logic.FamilyLogic>().UpgrateFamilyStorage(dto);
    }
}
