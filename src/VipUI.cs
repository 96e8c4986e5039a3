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
    /// A null entry leaves the row unchanged.
    /// </summary>
    public override void SetData(Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0) {
        if(data == null) {
            return;
        }

        // Data of another type does not replace mData, so the row is filled from the previously
        // set entry.
        if(data is VipUIWrapItemData) {
            this.mData = data as VipUIWrapItemData;
        }

        FreshLanguage();

        // Sprite name is "vip" plus the level, e.g. nLv 3 gives "vip3".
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
