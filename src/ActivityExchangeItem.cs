/*
 * Shows one exchangeable reward with its point cost. After a confirm dialog it sends the exchange
 * request, with ActivityUI as the callback target.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class ActivityExchangeItem : YxBaseUI
{
    public UITexture icon;
    public UILabel lblRequiredBone;

    CommonActivityData mData;

    void Start()
    {
        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(new UILabel[] { lblRequiredBone });
    }

    public void SetExchangeData(CommonActivityData data)
    {
        mData = data;
        // OnExchange reads mData, so this must have been called with non-null data first.
        if (mData == null) return;

        GameTool.LoadAndSetIconTexure(data.itemId, icon);
        lblRequiredBone.text = data.val.ToString();
    }

    // 兑换确认
    public void OnExchange()
    {
        int val = mData.val;

        // Too few activity points gives an alert and no confirm dialog.
        if (CommonActivityMgr.i.actPoints < val)
        {
            TipMgr.i.Alert(LocalLang.NOT_ENOUGH_ACT_POINT);
            return;
        }

        TipMgr.i.Confirm(string.Format(LocalLang.ACTIVITY_EXCHANGE_TIPS, val, Com.Zalsafen.Game.Manager.ItemMgr.i.GetStdItem(mData.itemId).name), OnExchangeOKCallBack);
    }

    void OnExchangeOKCallBack(object param)
    {
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = ActivityUI.i.ActivityUICallBack;
        // The item id is passed along as the callback parameter for ActivityUI.
        dto.uiCallbackParam = mData.itemId;
        GetLogic<ActivityLogic>().SendExchangeItem(dto);
    }
}
