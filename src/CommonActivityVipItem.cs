/*
 * Shows one reward row of a common activity list. SetData takes a CommonActivityData entry and
 * picks its icon: the item's icon when there is an item id, otherwise the fixed actTexture for an
 * activity-point reward. It then writes the bone price and maps btnState onto the button, the
 * price object and the received label. Clicking the button opens a confirm tip. Confirming sends
 * the entry's id and type through ActivityLogic, with SummerActivityUI's static callback handling
 * the reply, and cancelling turns the button back on. Start sets the fixed localized texts once,
 * after FreshLanguage has applied fonts.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class CommonActivityVipItem : Com.Zalsafen.Common.UI.YxWrapItemAttr{

    public UITexture itemIcon;//奖励物品的图标
    //干宝数量文本
    public UILabel needBone;
    //底部领取按钮上的文字
    public UILabel textBtn;
    //已领取的文字
    public UILabel textReceived;
    //图标下的自定义文字
    public UILabel textItemNum;
    //底部领取按钮，展示状态
    public UIButton btn;
    //是否需要显示价格
    public GameObject priceObj;
    //如果活动是给活动点数的话，就显示这个图标
    public Texture actTexture;
    //当前类型活动对应的data
    private CommonActivityData mData;
    /// <summary>
    /// Returns the entry last given to SetData, which is null until SetData receives a non-null
    /// entry.
    /// </summary>
    public CommonActivityData GetData()
    {
        return mData;
    }
    void Start()
    {
        InitText();
    }
    private void InitText()
    {      
        FreshLanguage();
        GameTool.SetUILabelText(textReceived, LocalLang.SALE_OUT);
        GameTool.SetUILabelText(textBtn, LocalLang.BUY);
    }
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { needBone, textBtn, textReceived, textItemNum });
    }
    public void Init()
    {

    }
    public override void SetData(Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mData = (CommonActivityData)data;
        // On null the method returns before touching any widget, so the row keeps whatever it
        // showed last.
        if (mData == null){
            return;
        }
        //派奖励的时候，如果有物品id的话，就根据物品id来下载用来显示的icon，否则就根据奖励类型，表明奖励了活动点数，就使用固定的贴图
        if (Com.Zalsafen.Common.Tool.CommonUtils.IsEmpty(mData.itemId))
        {
            // With no item id and no positive actPoint, neither branch sets the icon or count
            // text, so both keep their earlier values. For example, actPoint 30 shows actTexture
            // with "X30".
            if (mData.actPoint > 0){
                itemIcon.mainTexture = actTexture;
                GameTool.SetUILabelText(textItemNum, "X" + mData.actPoint.ToString());
            }
        }
        else
        {
            GameTool.LoadAndSetIconTexure(mData.itemId, itemIcon);
            // Item rewards clear the count text, so a row reused from an activity-point entry does
            // not keep its "X…" count.
            GameTool.SetUILabelText(textItemNum, string.Empty);
        }

        // val is shown as-is. For the buy and VIP lists in SummerActivityUI it is also the
        // TotalBone threshold that decides btnState.
        GameTool.SetUILabelText(needBone, mData.val.ToString());
        SetReceiveBtnState(mData.btnState);
    }
    /// <summary>
    /// 底部领取按钮，所对应的事件
    /// </summary>
    public void OnClickBtn()
    {

        // Turning off the collider stops further clicks from opening more confirm tips while this
        // one is shown.
        btn.gameObject.GetComponent<BoxCollider>().enabled = false;
        TipMgr.i.Confirm(LocalLang.Beauty.BEAUTY_TIPS, LocalLang.TRADE.TRADE_CONFIRM_BUY
                                  , LocalLang.ShowTime.MLXC_BTN_OK, OnOkCallBack, null
                                  , LocalLang.MiniGames.BTN_CANCEL, OnCancelCallBack, null, TipLevel.TIP);
    }

    public void OnOkCallBack(object obj)
    {
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        // The request carries only this entry's id and its type, and the type is what
        // SendCommonActivityMsg receives. The reply goes to the static
        // SummerActivityUI.SummerActivityUICallBack, which does not need this row to still exist.
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        GetLogic<ActivityLogic>().SendCommonActivityMsg(mData.type, dto);
    }

    public void OnCancelCallBack(object obj)
    {
        btn.isEnabled = true;
    }

    /// <summary>
    /// 设置底部领取按钮的状态
    /// </summary>
    /// <param name="state"></param>
    public void SetReceiveBtnState(SummerActivityUI.ReceiveBtnState state)
    {
        // None and any other value fall to default and leave the price, button and label as they
        // were.
        switch (state)
        {
            //可以领取
            case SummerActivityUI.ReceiveBtnState.CanReceive:
                GameTool.SetActive(priceObj, true);
                btn.isEnabled = true;
                GameTool.SetActive(btn.gameObject, true);
                GameTool.SetActive(textReceived.gameObject, false);
                break;
            //不可领取
            case SummerActivityUI.ReceiveBtnState.CannotReceive:
                GameTool.SetActive(priceObj, true);
                btn.isEnabled = false;
                GameTool.SetActive(btn.gameObject, true);
                GameTool.SetActive(textReceived.gameObject, false);
                break;
            //已经领取
            case SummerActivityUI.ReceiveBtnState.HasReceived:
                // A received row hides both the price and the button and shows only the received
                // label.
                GameTool.SetActive(priceObj, false);
                btn.isEnabled = false;
                GameTool.SetActive(btn.gameObject, false);
                GameTool.SetActive(textReceived.gameObject, true);
                break;
            default:
                break;
        }
    }
}
