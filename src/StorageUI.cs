using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// The pet storage screen (MainUI's storage button, the profile's): the player's pets, each a
/// StorageWrapItem row (StorageData: the pet and where it is kept, PetData.store), and their count
/// against the number the player may keep. Opened from the profile, closing returns to it.
/// </summary>
public class StorageUI : YxBaseUI
{
    public YxUIWrapContent wrapContent;
    public UILabel lbNum;

    private static bool m_bIsOpenSelfUI;

    public static void OpenUI(bool bIsOpenSelfUI)
    {
        m_bIsOpenSelfUI = bIsOpenSelfUI;
        UIParent.AddUIToLayer<StorageUI>(UILayerDef.MiddleLayer);
    }

    void Start()
    {
        List<YxWrapItemData> rows = new List<YxWrapItemData>();
        foreach (PetData pet in UserMgr.i.MyUserData.GetAllMyPetDatas(true, true))
        {
            StorageData row = new StorageData();
            row.petData = pet;
            row.curStoreType = pet.store;
            rows.Add(row);
        }
        wrapContent.ItemList = rows;
        lbNum.text = rows.Count + "/" + UserMgr.i.MyUserData.maxAdoptNumber;
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<StorageUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
        if (m_bIsOpenSelfUI)
        {
            SelfInfoUI.Open(UserMgr.i.MyUserData);
        }
    }
}
