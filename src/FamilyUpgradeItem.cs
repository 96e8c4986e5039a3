/*
 * Shows and performs the family level upgrade. FreshInfo looks up the current and next level
 * configs in FamilyMgr and fills the labels. The upgrade button checks for top level, the player's
 * permission and the family's donated money and liveness, then asks for confirmation. On confirm
 * the costs are taken from the cached record and FamilyLogic sends the request. FreshUI then
 * refunds the costs on failure or, for command 22, alerts and redraws.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;


public class FamilyUpgradeItem : YxBaseUI
{
    public GameObject btnUpgrade;
    public UISprite sprBg;
    public UILabel lbIntroduce;
    public UILabel lbLv;
    public UILabel lbToLv;
    public UILabel lbMem;
    public UILabel lbToMem;
    public UILabel lbCost;
    public UILabel lbMoney;
    public UILabel lbLiveness;
    private FamilyInfoData infoData;
    /// <summary>
    /// Current and next level configs; at the top level both fields hold the same object, which is
    /// how OnClickBtn detects the top.
    /// </summary>
    private FamilyLevel curLevel;
    private FamilyLevel toLevel;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        lbIntroduce.text = LocalLang.UPGRADE_FAMILY;

        FreshInfo(infoData);
    }

    public void FreshInfo(FamilyInfoData infoData)
    {
        curLevel = Com.Zalsafen.Game.Manager.FamilyMgr.i.GetFamilyLevel(infoData.familyLv);
        // An unknown level is logged and the item hidden, with the labels left as they were.
        if (curLevel == null)
        {
            DebugTool.LogError("=======================不存在的等级"+infoData.familyLv);
            GameTool.SetActive(false,gameObject);
            return;
        }

        if (curLevel.IsTop)
        {
            toLevel = curLevel;
        }
        else
        {
            toLevel = Com.Zalsafen.Game.Manager.FamilyMgr.i.GetFamilyLevel(infoData.familyLv + 1);
        }

        lbLv.text = curLevel.id.ToString();
        // The next level's money and liveness are the costs that are shown, checked and deducted.
        lbLiveness.text = toLevel.liveness.ToString();
        lbMem.text = curLevel.total_num.ToString();
        lbMoney.text = toLevel.money.ToString();
        lbToLv.text = toLevel.id.ToString();
        lbToMem.text = toLevel.total_num.ToString();
    }

    void Start()
    {
        FreshLanguage();
        lbCost.text = LocalLang.COST;
        GameTool.SetBtnLabelTxt(btnUpgrade, LocalLang.VIP.VIP_UPD);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbCost, lbIntroduce, lbLiveness, lbLv, lbMem, lbMoney,lbToLv,lbToMem);
        GameTool.SetBtnFont(btnUpgrade);
    }

    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");

        if (btnUpgrade == btn)
        {
            // Reference comparison, true only when FreshInfo found the current level to be the top
            // one.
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
            // Both costs must be covered: a next level needing 500 money fails with 300 donated,
            // even when liveness is enough.
            if (infoData.donateMoney < toLevel.money || infoData.liveness < toLevel.liveness)
            {
                TipMgr.i.Alert(LocalLang.LACK_CONDITION+"\n" + string.Format(LocalLang.FAMILY_UPGRADE_CONDITION, toLevel.money, toLevel.liveness));
                return;
            }

            TipMgr.i.Confirm(string.Format(LocalLang.CONFIRM_UPGRADE, toLevel.money, toLevel.liveness), CallBackUpgrade, null);
        }
    }

    public override void FreshUI(Com.Zalsafen.Common.Dto.BaseDto dto)
    {
        base.FreshUI(dto);
        if (!dto.IsSuccess)
        {
            // The upgrade did not happen: the costs deducted for it are given back.
            infoData.donateMoney += toLevel.money;
            infoData.liveness += toLevel.liveness;
            return;
        }

        switch (dto.cmd)
        {
            case "22":
                {
                    TipMgr.i.Alert(LocalLang.VIP.VIP_UPD_SUCCESS);
                    // Redraws from the same cached record, so the labels follow whatever familyLv
                    // it now holds.
                    FreshInfo(infoData);
                }
                break;
        }
    }

    /// <summary>
    /// Runs only when the confirm dialog is accepted. Both costs are deducted from the cached data
    /// before the request, which carries the current level; FreshUI gives them back on failure.
    /// </summary>
    private void CallBackUpgrade(object param)
    {
        infoData.donateMoney -= toLevel.money;
        infoData.liveness -= toLevel.liveness;
        var dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        dto.familyLv = infoData.familyLv;
        dto.uiCallback = FreshUI;
        GetLogic<Com.Zalsafen.Game.Logic.FamilyLogic>().UpgrateFamily(dto);
    }
}
