/*
 * Shows the list of VIP levels and their privileges. VipUI.OpenUI stores its options in statics
 * and adds the UI to the middle layer. Start reads those options, optionally shows the player's
 * own VIP level, and hands the wrap content one VipUIWrapItemData per VipItem from VipMgr. Each
 * row then fills itself in VipNormalUIItemAttr.SetData, and closing can reopen the player's info
 * UI.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/**
 * VIP特权 项
 * */
public class VipNormalUIItemAttr : Com.Zalsafen.Common.UI.YxWrapItemAttr {
    public UILabel noticeLabel;          //VIP特权 标题
    public UILabel privilegeLabel;      //等级描述

    public UISprite currentLvSprite;
    public UISprite nextLvSprite;

    public UISprite currentMiddleLvSprite;      //最上方显示的VIP等级动态背景

    private VipUIWrapItemData mData;

    /// <summary>
    /// Null data returns at once, leaving the row's labels and sprite unchanged; otherwise the
    /// level sprite is "vip" plus the level, so level 3 uses "vip3".
    /// </summary>
    public override void SetData(Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0) {
        if(data == null) {
            return;
        }

        // Data of any other type keeps the row's previous mData.
        if(data is VipUIWrapItemData) {
            this.mData = data as VipUIWrapItemData;
        }

        FreshLanguage();

        currentLvSprite.spriteName = "vip" + mData.item.nLv;

        privilegeLabel.text = mData.item.strPrivilege;

        noticeLabel.text = LocalLang.VIP.VIP_PRIVILEGE;
    }

    //刷新多语言
    public override void FreshLanguage() {
        GameTool.SetUILabelFont(noticeLabel);
        GameTool.SetUILabelFont(privilegeLabel);
    }
}

/**
 * VIP通知界面
 * */
public class VipNoticeUI : YxBaseUI {

}

/**
 * VIP数据
 * */
public class VipUIWrapItemData : Com.Zalsafen.Common.UI.YxWrapItemData {
    public VipItem item;
}

/**
 * VIP界面: the VIP levels of cfg_Vip and their privileges, one row (VipNormalUIItemAttr) a level.
 * Opened from the profile (bIsOpenSelfUI), closing returns to it; bIsShowMyLv shows the player's
 * own VIP level.
 * */
public class VipUI : YxBaseUI {
    public UILabel lbTitle;
    public UILabel lbMyLv;
    public Com.Zalsafen.Common.UI.YxUIWrapContent wrapContent;

    private static E_VIP_TYPE m_eType = E_VIP_TYPE.E_SUPER_VIP;
    private static bool m_bIsOpenSelfUI = false;
    private static bool m_bIsShowMyLv = false;

    /// <summary>
    /// The options are kept in statics so that Start, which runs after AddUIToLayer creates the UI,
    /// can read them; each call overwrites the last.
    /// </summary>
    public static void OpenUI(E_VIP_TYPE eType, bool bIsOpenSelfUI = false, bool bIsShowMyLv = false) {
        m_eType = eType;
        m_bIsOpenSelfUI = bIsOpenSelfUI;
        m_bIsShowMyLv = bIsShowMyLv;
        UIParent.AddUIToLayer<VipUI>(UILayerDef.MiddleLayer);
    }

    void Start() {
        FreshLanguage();
        lbTitle.text = LocalLang.VIP.VIP_PRIVILEGE;

        // Hides the label when the level is not shown, so it displays no stale text.
        GameTool.SetActive(m_bIsShowMyLv, lbMyLv.gameObject);
        if (m_bIsShowMyLv) {
            lbMyLv.text = string.Format(LocalLang.VIP.MY_VIP_LV, UserMgr.i.MyUserData.VipLevel);
        }

        // E_SUPER_VIP, the one kind there is, lists every level.
        System.Collections.Generic.List<Com.Zalsafen.Common.UI.YxWrapItemData> lst = new System.Collections.Generic.List<Com.Zalsafen.Common.UI.YxWrapItemData>();
        foreach (VipItem item in VipMgr.i.GetVipItems()) {
            VipUIWrapItemData data = new VipUIWrapItemData();
            data.item = item;
            lst.Add(data);
        }
        wrapContent.ItemList = lst;
    }

    public override void FreshLanguage() {
        GameTool.SetUILabelFont(lbTitle, lbMyLv);
    }

    /// <summary>
    /// The VIP UI is removed before the info UI reopens, and it reopens only when this UI was
    /// opened from there.
    /// </summary>
    public void OnClickClose() {
        UIParent.RemoveUI<VipUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
        if (m_bIsOpenSelfUI) {
            SelfInfoUI.Open(UserMgr.i.MyUserData);
        }
    }
}
