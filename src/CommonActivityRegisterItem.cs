/*
 * A list row for one day of a check-in activity. SetData writes the day text from val, the
 * activity-point reward and the button state; the receive label reads CHECK_IN and the done label
 * reads CHECK_IN_COMPLETE. Clicking turns off the button's collider and sends the check-in for the
 * row id through ActivityLogic, with SummerActivityUI's callback.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class CommonActivityRegisterItem : YxWrapItemAttr
{
    public UILabel textCondition;
    public UILabel textSpecialNum;
    public UILabel textReceived;
    public UILabel textReceive;
    public UIButton btnReceive;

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
        FreshLanguage();
        GameTool.SetUILabelText(textReceived, LocalLang.CHECK_IN_COMPLETE);
        GameTool.SetUILabelText(textReceive, LocalLang.CHECK_IN);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(textCondition, textSpecialNum, textReceived,textReceive);
    }

    public void Init()
    {

    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // The direct cast throws on other data types; null data returns with the labels unchanged.
        mData = (CommonActivityData)data;
        if (mData == null)
            return;
        // val fills the ACTIVITY_DAYILY template, and actPoint is shown as "X" plus the number.
        GameTool.SetUILabelText(textCondition, string.Format(LocalLang.ACTIVITY_DAYILY, mData.val));
        GameTool.SetUILabelText(textSpecialNum, "X" + mData.actPoint.ToString());
        
        SetReceiveBtnState(mData.btnState);
    }

    public void OnClickBtn()
    {
        // The collider is switched off before the send so that a second tap cannot repeat the
        // check-in.
        btnReceive.gameObject.GetComponent<BoxCollider>().enabled = false;
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        GetLogic<ActivityLogic>().SendCommonActivityMsg(mData.type, dto);
    }

    public void SetReceiveBtnState(SummerActivityUI.ReceiveBtnState state)
    {
        // HasReceived swaps the button for the done label; the other two states keep the button
        // visible and set only isEnabled.
        switch (state)
        {
            case SummerActivityUI.ReceiveBtnState.CanReceive:
                btnReceive.isEnabled = true;
                GameTool.SetActive(true, btnReceive.gameObject);
                GameTool.SetActive(false, textReceived.gameObject);
                break;
            case SummerActivityUI.ReceiveBtnState.CannotReceive:
                btnReceive.isEnabled = false;
                GameTool.SetActive(true, btnReceive.gameObject);
                GameTool.SetActive(false, textReceived.gameObject);
                break;
            case SummerActivityUI.ReceiveBtnState.HasReceived:
                btnReceive.isEnabled = false;
                GameTool.SetActive(false, btnReceive.gameObject);
                GameTool.SetActive(true, textReceived.gameObject);
                break;
        }
    }
}
