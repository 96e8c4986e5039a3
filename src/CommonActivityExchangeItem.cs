/*
 * A list row that trades activity points for an item. SetData casts the row data, tints the button
 * by btnState, loads the item icon, and writes the point cost and the item count. OnClickBtn
 * returns without a message when CommonActivityMgr.i.actPoints is below val. Otherwise it opens a
 * confirm dialog; its OK handler deducts val from the local actPoints and then sends the exchange
 * request through ActivityLogic with SummerActivityUI's callback, while Cancel does nothing.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class CommonActivityExchangeItem : YxWrapItemAttr
{
    public UITexture itemIcon;
    public UILabel textExchange;
    public UILabel lblNum;
    public UISprite sprSpecial;
    public UIButton button;
    private CommonActivityData mData;
    /// <summary>
    /// The forbid colour is 0x7B on each channel (about 0.48) at full alpha; the normal colour is
    /// opaque white.
    /// </summary>
    private Color colorForbid = new Color(0x7B / 255f, 0x7B / 255f, 0x7B / 255f, 255f / 255f);
    private Color colorNormal= new Color(0xFF / 255f, 0xFF / 255f, 0xFF / 255f, 255f / 255f);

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
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(textExchange, lblNum);
    }

    public void Init()
    {

    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // The direct cast throws on data of another type; null data returns before any widget is
        // touched.
        mData = (CommonActivityData)data;
        if (mData == null)
            return;
        SetReceiveBtnState(mData.btnState);
        GameTool.LoadAndSetIconTexure(mData.itemId, itemIcon);
        GameTool.SetUILabelText(textExchange, mData.val.ToString());
        GameTool.SetUILabelText(lblNum, mData.itemNum.ToString());
    }

    public void OnClickBtn()
    {
        // Example: 40 points against val 50 returns here, with no dialog.
        if (CommonActivityMgr.i.actPoints < mData.val)
        {
            return;
        }

        TipMgr.i.Confirm(LocalLang.Beauty.BEAUTY_TIPS, string.Format(LocalLang.EXCHANGE_TIPS_CHOCOLATE, mData.val, ItemMgr.i.GetItemDes(mData.itemId).name), LocalLang.ShowTime.MLXC_BTN_OK, OnOkCallBack, null,LocalLang.MiniGames.BTN_CANCEL,OnCancelCallBack ,null, TipLevel.TIP);
    }

    public void OnOkCallBack(object obj)
    {
        // The local balance drops before the request is sent, so a later click sees the reduced
        // figure; 120 points with val 50 leaves 70.
        CommonActivityMgr.i.actPoints -= mData.val;
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        GetLogic<ActivityLogic>().SendCommonActivityMsg(mData.type, dto);
    }

	public void OnCancelCallBack(object obj)
	{
		
	}

    /// <summary>
    /// HasReceived is not handled, so the button keeps its last state; CanReceive restores the
    /// button sprite colour that CannotReceive greys.
    /// </summary>
    public void SetReceiveBtnState(SummerActivityUI.ReceiveBtnState state)
    {
        // The button's own sprite is recoloured only when its GameObject carries a UISprite; the
        // component is looked up twice per case.
        switch (state)
        {
            case SummerActivityUI.ReceiveBtnState.CanReceive:
                sprSpecial.color = colorNormal;
                button.isEnabled = true;
                if (button.gameObject.GetComponent<UISprite>() != null)
                    button.gameObject.GetComponent<UISprite>().color = colorNormal;
                break;
            case SummerActivityUI.ReceiveBtnState.CannotReceive:
                sprSpecial.color = colorForbid;
                button.isEnabled = false;
                if (button.gameObject.GetComponent<UISprite>() != null)
                    button.gameObject.GetComponent<UISprite>().color = colorForbid;
                break;
        }
    }
}
