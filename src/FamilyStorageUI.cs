/*
 * Pet storage panel that lets the player move pets between family storage and the carried list,
 * then save the moves. Show splits the visible pets into stored and carried lists and copies each
 * pet's store into tempStore. Clicks change only tempStore, with 200 meaning a pet placed in
 * storage. Saving validates the lists and sends "petId_tempStore" pairs for changed pets, and on a
 * successful reply SaveChange commits tempStore into store. The panel also lets the player set the
 * contribution limit for using storage and reopen an expired storage for a cost of 20.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

// 宠物仓库
public class FamilyStorageUI : YxBaseUI
{
    public UILabel lbStorageNum;
    public UILabel lbCarryNum;
    public UILabel lbStorage;
    public UILabel lbCarry;
    public UILabel lbStorageUseLimit;
    public UILabel lbCostMoney;
    public UILabel lbLeaveTime;

    public GameObject btnSave;
    public YxUIWrapContent storageWrapContent;
    public YxUIWrapContent carryWrapContent;

    /// <summary>
    /// Set by Show; the limit, the cellNum capacity and the save checks all read from it, so Show
    /// must run before any click handler.
    /// </summary>
    private FamilyInfoData infoData;

    // 主界面储存的宠物列表
    private List<PetData> storageDatas;
    // 携带的宠物列表
    private List<PetData> carryDatas;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(true, gameObject);
        List<PetData> allPetDatas = UserMgr.i.MyUserData.GetAllMyVisiblePetDatasForStorage(200);
        // Both lists come from the same pet objects, partitioned by IsInStorage, so a later click
        // edits the shared PetData instances.
        storageDatas = GetPetDatas(allPetDatas, true);
        carryDatas = GetPetDatas(allPetDatas, false);
        lbCostMoney.text = 20 + "";
        FreshLeaveTime();
        FreshLimit();
        FreshItems();
    }

    private void FreshLeaveTime()
    {
        // When the storage has expired, the remaining span is negative and so are the shown
        // numbers; for example, 1 day 5 h 30 min left shows 1, 5 and 30.
        TimeSpan time = FamilyMgr.i.GetMyFamilyMem().StorageDueTime.Subtract(BaseData.nowServerDateTime);
        lbLeaveTime.text = String.Format(LocalLang.REMAIN_TIME, Mathf.RoundToInt(time.Days), Mathf.RoundToInt(time.Hours), Mathf.RoundToInt(time.Minutes));
    }

    private void FreshLimit()
    {
        lbStorageUseLimit.text = infoData.storageMoneyContributionLimit + "";
    }

    private void FreshItems()
    {
        // Each PetData is added as is, so PetData must be usable as a YxWrapItemData.
        storageWrapContent.ItemList = ToWrapItemDatas(storageDatas);
        carryWrapContent.ItemList = ToWrapItemDatas(carryDatas);
        // Shown as count over capacity; for example, 3 stored pets with cellNum 10 show "3/10".
        lbStorageNum.text = storageDatas.Count + "/" + infoData.familyStorageCfg.cellNum;
        lbCarryNum.text = carryDatas.Count + "/" + UserMgr.i.MyUserData.maxAdoptNumber;
    }

    private List<YxWrapItemData> ToWrapItemDatas(List<PetData> petDatas)
    {
        List<YxWrapItemData> list = new List<YxWrapItemData>();
        foreach (PetData petData in petDatas)
        {
            list.Add(petData);
        }
        return list;
    }

	// 获取仓库宠物列表或者携带列表
    private List<PetData> GetPetDatas(List<PetData> petDatas, bool isInStore)
    {
        // Each pet lands in exactly one of the two results, and its tempStore is reset to store,
        // which drops any unsaved click edits.
        List<PetData> list = new List<PetData>();
        foreach (PetData petData in petDatas)
        {
            if (petData.IsInStorage())
            {
                if (isInStore)
                {
                    petData.tempStore = petData.store;
                    list.Add(petData);
                }
            }
            else
            {
                if (!isInStore)
                {
                    petData.tempStore = petData.store;
                    list.Add(petData);
                }
            }
        }
        return list;
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        lbStorage.text = LocalLang.STORAGE;
        lbCarry.text = LocalLang.CARRY;
        GameTool.SetBtnLabelTxt(btnSave, LocalLang.SAVE);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbCarry, lbCarryNum, lbStorage, lbStorageNum, lbStorageUseLimit, lbCostMoney, lbLeaveTime });
        GameTool.SetBtnFont(new GameObject[] { btnSave });

    }

    // 点击宠物
    public void OnClickItem(FamilyPetItem petItem)
    {
        if (petItem == null)
        {
            return;
        }
        // tempStore 200 means the pet currently sits in the storage list. Taking out a pet whose
        // saved store is 200 gives it 1; otherwise its old store comes back. So a carried pet with
        // store 3 goes to 200 and back to 3, and a stored pet with store 200 goes to 1 and back to
        // 200, leaving nothing changed.
        if (petItem.GetData().tempStore == 200)
        {
            // 放入携带
            petItem.GetData().tempStore = petItem.GetData().store == 200 ? 1 : petItem.GetData().store;
            storageDatas.Remove(petItem.GetData());
            carryDatas.Add(petItem.GetData());
        }
        else
        {
            // 如果已经过期
            if (FamilyMgr.i.GetMyFamilyMem().StorageDueTime < BaseData.nowServerDateTime)
            {
                // Only moves into storage are refused after expiry; taking pets out still works.
                TipMgr.i.Alert(LocalLang.FAMILY_STORAGE_OVERDUA);
                return;
            }
            // 放入仓库
            storageDatas.Add(petItem.GetData());
            carryDatas.Remove(petItem.GetData());
            petItem.GetData().tempStore = 200;
        }
        FreshItems();
    }

    public void OnClickSetting()
    {
        if (!FamilyMgr.i.MeetMyPower(FamilyPowerEnum.SET_STORAGE_LIMIT))
        {
            TipMgr.i.Alert(LocalLang.POWER_LACK);
            return;
        }
        // The dialog is prefilled with the current limit and accepts only integers.
        InputDialogUI.OpenUI(CallBackSetting, LocalLang.INPUT_USE_FAMILY_STORAGE_LIMIT, infoData.storageMoneyContributionLimit + "", UIInput.Validation.Integer);
    }

    private void CallBackSetting(object param)
    {
        int limit  = CommonUtils.ParseInt(param.ToString());
        // The parsed limit is passed on as the boxed int param that CallBackConfirmSet unboxes.
        TipMgr.i.Confirm(String.Format(LocalLang.CONFIRM_SET_FAMILY_STORAGE_LIMIT, limit), new CallFunc(CallBackConfirmSet), limit);
    }

    private void CallBackConfirmSet(object param)
    {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        // The new limit travels in the donateMoney field.
        dto.donateMoney = (int)param;
        dto.uiCallback = new ParamDtoDelegate(FreshUI);
        GetLogic<FamilyLogic>().SetUseStorageLimit(dto);
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        if (!dto.IsSuccess)
        {
            return;
        }
        switch (dto.cmd)
        {
            // This reply carries the accepted limit in donateMoney; it updates the cached info,
            // this panel and the family profile.
            case "28":
                TipMgr.i.Alert(LocalLang.SET_SUCCESS);
                infoData.storageMoneyContributionLimit = dto.ParseDto<FamilyDto>().donateMoney;
                FreshLimit();
                FamilyProfileUI.i.FreshFamilyInfo(infoData);
                break;
            // A successful save commits the edits, after which the lists no longer report changes
            // until the next click.
            case "30":
                TipMgr.i.Alert(LocalLang.SAVE_SUCC);
                SaveChange();
                FreshItems();
                break;
            default:
                break;
        }
    }

    // 刷新数据
    private void SaveChange()
    {
        // 这次操作的
        foreach (PetData petData in storageDatas)
        {
            // Copying tempStore into store makes the staged move permanent on the client.
            if (petData.tempStore != petData.store)
            {
                petData.store = petData.tempStore;
            }

        }

        foreach (PetData petData in carryDatas)
        {
            if (petData.tempStore != petData.store)
            {
                petData.store = petData.tempStore;
            }

        }
        // All of the player's pets are rebuilt in the sitting room so the scene matches the new
        // carried set.
        PetAICtrl.i.DestroyAllMyPets();
        PetAICtrl.i.GenPetAtMySittingRoom(UserMgr.i.MyUserData);
    }

    public void OnClickQuest()
    {
        // The second value is the same cost of 20 shown in lbCostMoney.
        TipMgr.i.Alert(String.Format(LocalLang.FAMILY_STORAGE_INTRODUCE, infoData.storageMoneyContributionLimit, 20));
    }

    public void OnClickSave()
    {
        // The checks run in order and stop at the first failure: nothing changed, nothing left to
        // carry, storage over capacity, contribution below the limit, storage expired.
        List<PetData> changeDatas = GetChangePetDatas();
        // 没有改变的宠物
        if (changeDatas.Count == 0)
        {
            TipMgr.i.Alert(LocalLang.NO_MODIFY);
            return;
        }
        // At least one pet must stay carried before a save is accepted.
        if (carryDatas.Count == 0)
        {
            TipMgr.i.Alert(LocalLang.SAVE_SET_HINT);
            return;
        }

        // 检测容量
        if (storageDatas.Count > infoData.familyStorageCfg.cellNum)
        {
            // The capacity is checked only on save, so clicks may stage more stored pets than
            // cellNum allows.
            TipMgr.i.Alert(String.Format(LocalLang.OVER_STORAGE_CAPACITY, infoData.familyStorageCfg.cellNum, storageDatas.Count));
            return;
        }

        // 检测个人贡献是否足够
        if (FamilyMgr.i.GetMyFamilyMem() != null && FamilyMgr.i.GetMyFamilyMem().donateMoney < infoData.storageMoneyContributionLimit)
        {
            TipMgr.i.Alert(String.Format(LocalLang.FAMILY_STORAGE_LACK_CONTRIBUTION, infoData.storageMoneyContributionLimit));
            return;
        }

        // 检测是否过期
        if (FamilyMgr.i.GetMyFamilyMem().StorageDueTime < BaseData.nowServerDateTime)
        {
            // With the open-storage power, the player pays to reopen the storage after a funds
            // check; the pending changes are not saved in this click either way.
            if (FamilyMgr.i.MeetMyPower(FamilyPowerEnum.OPEN_STORAGE))
            {
                if (!GameTool.CheckMyOptionLimit(0, 20, true, 0))
                {
                    TipMgr.i.Alert(LocalLang.POOR_BONE_TO_BUY);
                    return;
                }
                TipMgr.i.Confirm(String.Format(LocalLang.CONFIRM_OPEN_FAMILY_STORAGE, 20), new CallFunc(CallBackOpenStorage), null);
            }
            else
            {
                TipMgr.i.Alert(LocalLang.LACK_OPEN_STORAGE_POWER);
            }
            return;
        }
        // The changed pets are handed to CallBackSave as the confirm parameter.
        TipMgr.i.Confirm(LocalLang.SAVE_INFO_CONFIRM, new CallFunc(CallBackSave), changeDatas);
    }

    private List<PetData> GetChangePetDatas()
    {
        List<PetData> list = new List<PetData>();
        foreach (PetData petData in storageDatas)
        {
            if (petData.tempStore != petData.store)
            {
                list.Add(petData);
            }
        }

        foreach (PetData petData in carryDatas)
        {
            if (petData.tempStore != petData.store)
            {
                list.Add(petData);
            }
        }
        return list;
    }

    private void CallBackSave(object param)
    {
        List<PetData> changeDatas = (List<PetData>)param;
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        dto.changePetIds = GetChangePetIds(changeDatas);
        dto.uiCallback = new ParamDtoDelegate(FreshUI);
        GetLogic<FamilyLogic>().SaveStoragePets(dto);
    }

    private string GetChangePetIds(List<PetData> changeDatas)
    {
        // For example, pet 11 with tempStore 200 and pet 12 with tempStore 1 give "11_200,12_1";
        // an empty list gives an empty string.
        StringBuilder sb = new StringBuilder();
        foreach (PetData petData in changeDatas)
        {
            sb.Append(petData.m_PetId);
            sb.Append("_");
            sb.Append(petData.tempStore);
            sb.Append(',');
        }
        if (sb.Length > 0)
        {
            // Drops the trailing comma left by the last pair.
            sb.Remove(sb.Length - 1, 1);
        }
        return sb.ToString();
    }

    private void CallBackOpenStorage(object param)
    {
        // The cost of 20 is subtracted locally before the open request is sent.
        GameTool.SubMyMoney(0, 20, true);
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        GetLogic<FamilyLogic>().OpenStorage(dto);
    }



}
