/*
 * A list row for one purchase offer in the activity panel. SetData casts the row data to
 * CommonActivityData, fills the icon, count and price labels, and switches the visible widgets by
 * btnState. OnClickBtn checks two balances in turn: CommonActivityMgr.i.rechargeBones against
 * payPoint, then the user's TotalBone against val. Only when both pass does it open a confirm
 * dialog, whose OK handler sends the buy request through ActivityLogic with SummerActivityUI's
 * callback. mData is set by SetData and read by the click handlers, so SetData must run before any
 * click.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class CommonActivityBuyItem : YxWrapItemAttr
{
    public UITexture itemIcon;
    public UILabel needBone;
    public UILabel textBtn;
    public UILabel textReceived;
    public UILabel textItemNum;
    public UIButton btn;
    public UIButton btnGray;
    public GameObject priceObj;

    /// <summary>
    /// Icon used in place of an item icon when the row has no itemId but a positive actPoint.
    /// </summary>
    public Texture actTexture;

    /// <summary>
    /// Row data from the last SetData call; the click handlers read it without a check of their
    /// own.
    /// </summary>
    private CommonActivityData mData;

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
        // Fonts are refreshed before the fixed captions are written; the gray button gets its
        // caption through SetBtnText on its GameObject rather than through a label field.
        FreshLanguage();
        GameTool.SetUILabelText(textReceived, LocalLang.SALE_OUT);
        GameTool.SetUILabelText(textBtn, LocalLang.BUY);
        GameTool.SetBtnText(btnGray.gameObject, LocalLang.BUY);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(needBone, textBtn, textReceived, textItemNum);
        GameTool.SetBtnFont(btnGray.gameObject);
    }

    public void Init()
    {

    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // This is a direct cast, so data of another type throws InvalidCastException; null data
        // returns and leaves the row showing whatever it had before.
        mData = (CommonActivityData)data;
        if (mData == null)
            return;
        // With no item id, the icon and count appear only when actPoint is positive; otherwise the
        // row shows none.
        if (CommonUtils.IsEmpty(mData.itemId))
        {
            // Example: itemId empty and actPoint 5 gives actTexture with "X5"; actPoint 0 clears
            // both the texture and the count.
            if (mData.actPoint > 0)
            {
                itemIcon.mainTexture = actTexture;
                GameTool.SetUILabelText(textItemNum, "X" + mData.actPoint.ToString());
            }
            else
            {
                itemIcon.mainTexture = null;
                GameTool.SetUILabelText(textItemNum, string.Empty);
            }
        }
        else
        {
            // With an itemId the icon is loaded by id and the count label is cleared, so actPoint
            // is not shown in this branch.
            GameTool.LoadAndSetIconTexure(mData.itemId, itemIcon);
            GameTool.SetUILabelText(textItemNum, string.Empty);
        }
        // The price label shows val in every branch.
        GameTool.SetUILabelText(needBone, mData.val.ToString());
        SetReceiveBtnState(mData.btnState);
    }

    public void OnClickBtn()
    {
        // First gate: with rechargeBones 50 and payPoint 100, an alert formatted with 100 is shown
        // and nothing is sent.
        if (CommonActivityMgr.i.rechargeBones < mData.payPoint)
        {
            TipMgr.i.Alert(string.Format(LocalLang.NEED_PAY_POINT, mData.payPoint));
            return;
        }

        // Second gate: with TotalBone 30 and val 80, a confirm formatted with 30 and 80 offers
        // ShopMgr.i.OpenShopBone as its action, and the buy is not sent.
        if (UserMgr.i.MyUserData.moneyData.TotalBone < mData.val)
        {
            TipMgr.i.Confirm(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, mData.val), new CallFunc(ShopMgr.i.OpenShopBone), null);
            return;
        }
        // The item name shown in the confirm text is looked up by mData.itemId.
        StdItem item = ItemMgr.i.GetStdItem(mData.itemId);
        TipMgr.i.Confirm(LocalLang.Beauty.BEAUTY_TIPS, CommonUtils.Format(LocalLang.BUY_MONEY_CONFIRM, mData.val, LocalLang.BONE, item.name), LocalLang.ShowTime.MLXC_BTN_OK, OnOkCallBack, null, LocalLang.MiniGames.BTN_CANCEL, OnCancelCallBack, null, TipLevel.TIP);
    }

    public void OnOkCallBack(object obj)
    {
        // The buy button's BoxCollider is turned off before the request goes out, which blocks
        // repeat taps; mData.type selects the activity message and the request carries only the
        // row id.
        btn.gameObject.GetComponent<BoxCollider>().enabled = false;
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        GetLogic<ActivityLogic>().SendCommonActivityMsg(mData.type, dto);
    }

    public void OnCancelCallBack(object obj)
    {
    	btn.isEnabled = true;
    }

    public void SetReceiveBtnState(SummerActivityUI.ReceiveBtnState state)
    {
        // CanReceive shows the price and the live button. CannotReceive shows the price and the
        // gray button. HasReceived hides the price and both buttons and shows the sold-out label.
        // Any other value changes nothing.
        switch (state)
        {
            case SummerActivityUI.ReceiveBtnState.CanReceive:
                GameTool.SetActive(priceObj, true);
                GameTool.SetActive(btn.gameObject, true);
                GameTool.SetActive(btnGray.gameObject, false);
                GameTool.SetActive(textReceived.gameObject, false);
                break;
            case SummerActivityUI.ReceiveBtnState.CannotReceive:
                GameTool.SetActive(priceObj, true);
                GameTool.SetActive(btn.gameObject, false);
                GameTool.SetActive(btnGray.gameObject, true);
                GameTool.SetActive(textReceived.gameObject, false);
                break;
            case SummerActivityUI.ReceiveBtnState.HasReceived:
                GameTool.SetActive(priceObj, false);
                GameTool.SetActive(btn.gameObject, false);
                GameTool.SetActive(btnGray.gameObject, false);
                GameTool.SetActive(textReceived.gameObject, true);
                break;
        }
    }
}
