/*
 * A list row for an online-time reward. SetData writes the required minutes, the bone and
 * activity-point rewards, the player's recorded online time and the button state. Clicking turns
 * off the receive button's collider and sends a claim request for the row id through
 * ActivityLogic, with SummerActivityUI's callback attached. Reward amounts are shown with an "X"
 * prefix.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

public class CommonActivityOnlineItem : YxWrapItemAttr
{
    public UILabel textCondition;
    public UILabel textBoneNum;
    public UILabel textSpecialNum;
    public UILabel textReceived;
    public UILabel textReceive;
    public UILabel textOnlineTime;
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
        GameTool.SetUILabelFont(textCondition, textBoneNum, textSpecialNum, textReceived, textReceive,textOnlineTime);
    }

    public void Init()
    {

    }

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="minutes">负数表示未发，正数表示已经发，数值表示长有好多分钟了</param>
    public void SetOnlineTime(int minutes)//负数表示未发
    {
        // Example: -1 blanks the label; 0 and 45 both take the else branch and show ONLINE_TIME
        // formatted with that minute count.
        if (minutes < 0)
        {
            GameTool.SetUILabelText(textOnlineTime, string.Empty);
        }
        else
        {
            GameTool.SetUILabelText(textOnlineTime, string.Format(LocalLang.ONLINE_TIME, minutes));
        }
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // The direct cast throws on data of another type; null data returns and leaves the earlier
        // contents in place.
        mData = (CommonActivityData)data;
        if (mData == null)
            return;
        GameTool.SetUILabelText(textCondition, string.Format(LocalLang.ONLINE_TIME_AWARD, mData.val));//val is minute 
        GameTool.SetUILabelText(textBoneNum, "X" + mData.boneNum.ToString());
        GameTool.SetUILabelText(textSpecialNum, "X" + mData.actPoint.ToString());
        // onlineTime goes to SetOnlineTime unchanged, so its sign alone decides whether the time
        // label is blank.
        SetOnlineTime(mData.onlineTime);
        SetReceiveBtnState(mData.btnState);
    }

    public void OnClickBtn()
    {
        // Turning off the collider blocks further taps while the claim is in flight;
        // SetReceiveBtnState changes isEnabled and visibility but not this collider.
        btnReceive.gameObject.GetComponent<BoxCollider>().enabled = false;
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        GetLogic<ActivityLogic>().SendCommonActivityMsg(mData.type, dto);
    }

    public void SetReceiveBtnState(SummerActivityUI.ReceiveBtnState state)
    {
        // CanReceive and CannotReceive both keep the button visible and differ only in isEnabled;
        // HasReceived hides the button and shows the received label. This GameTool.SetActive
        // overload takes the flag first.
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
