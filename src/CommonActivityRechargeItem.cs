/*
 * A list row for a recharge-threshold reward. SetData writes the threshold from val, the bone and
 * activity-point rewards and the button state. Clicking turns off the receive button's collider
 * and sends a claim for the row id through ActivityLogic, with SummerActivityUI's callback. A row
 * has three states: enabled, visible but disabled, or replaced by the received label.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class CommonActivityRechargeItem : YxWrapItemAttr
{
    public UILabel textCondition;
    public UILabel textBoneNum;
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
        GameTool.SetUILabelText(textReceived, LocalLang.ACHIEVEMENT_HAVE_REWARD);
        GameTool.SetUILabelText(textReceive, LocalLang.VIP.VIP_GET_ENERGY);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(textCondition, textBoneNum, textSpecialNum, textReceived, textReceive);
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
        // val fills the GET_RECHARGE_AWARD template; boneNum and actPoint are shown as "X" plus
        // the number, e.g. "X20".
        GameTool.SetUILabelText(textCondition, string.Format(LocalLang.GET_RECHARGE_AWARD, mData.val));
        GameTool.SetUILabelText(textBoneNum, "X" + mData.boneNum.ToString());
        GameTool.SetUILabelText(textSpecialNum, "X" + mData.actPoint.ToString());

        SetReceiveBtnState(mData.btnState);
    }


    public void OnClickBtn()
    {
        // The collider stays off after the request is sent; nothing in this class turns it back
        // on.
        btnReceive.gameObject.GetComponent<BoxCollider>().enabled = false;
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        GetLogic<ActivityLogic>().SendCommonActivityMsg(mData.type, dto);
    }

    public void SetReceiveBtnState(SummerActivityUI.ReceiveBtnState state)
    {
        // Only HasReceived hides the button; CannotReceive keeps it visible but disabled. A value
        // outside these three cases leaves the widgets as they were.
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
