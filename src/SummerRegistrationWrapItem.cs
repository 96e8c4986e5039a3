/*
 * Shows one check-in day row. SetData loads the icon from the first "id_count" item string, labels
 * the day with the entry's id and applies receivedState. For hidden entries it then replaces all
 * of that with the mystery-gift look. OnReceiveAward sends the daily exchange message and marks
 * the row received immediately.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class SummerRegistrationWrapItem : Com.Zalsafen.Common.UI.YxWrapItemAttr
{
    public UITexture icon;
 
    public SummerActivityData mData;

    public GameObject btnReceive;
    public UILabel lblBtnReceive;
    public GameObject flagReceived;
    public UILabel lblReceived;
    public UILabel lblDay;
    public GameObject objSecret;
    public UILabel lblSecret;

    public UISprite sprItemBg;

    // Use this for initialization
    void Start()
    {
        InitText();
    }

    private void InitText()
    {
        FreshLanguage();
        lblBtnReceive.text = LocalLang.VIP.VIP_GET_ENERGY;
        lblReceived.text = LocalLang.VIP.VIP_GOT_ENERGY;
        lblSecret.text = LocalLang.MYSTERY_GIFT;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lblBtnReceive,lblReceived,lblSecret,lblDay });
    }

    public override void SetData(Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mData = (SummerActivityData)data;
        if (mData == null)
            return;
       
        // Only items[0] is used, so items needs at least one entry containing a '_'.
        string[] datas = mData.items[0].Split('_');
        string id = datas[0];
        string num = datas[1];
        GameTool.LoadAndSetIconTexure(id, icon);
        lblDay.text =string.Format( LocalLang.ACTIVITY_DAYILY,mData.id);
        SetItemState(mData.receivedState);
        // SetItemSecret runs after SetItemState, so for hidden entries it overrides the button,
        // flag and background that SetItemState just set.
        if (mData.isHidden)
        {
            SetItemSecret();
        }
    }

    //领取按钮，控制领取按钮的显示
    public void SetItemState(int state)
    {               
        // Hiding the secret object first lets a row reused from a hidden entry show its normal
        // look again.
        objSecret.SetActive(false);
        btnReceive.SetActive(state!=2);
        flagReceived.SetActive(state==2);
        btnReceive.GetComponent<BoxCollider>().enabled = state==1;
        btnReceive.GetComponent<UISprite>().spriteName = state == 0?"2":"11";
        // States 0 and 2 share one background sprite name; state 1 and any other value use
        // another.
        sprItemBg.spriteName = state == 2 || state == 0? "9" : "5" ;
    }

    private void SetItemSecret()
    {
        btnReceive.SetActive(false);
        flagReceived.SetActive(false);
        objSecret.SetActive(true);
        // Clearing the texture leaves a hidden day with no reward icon.
        icon.mainTexture = null;
        sprItemBg.spriteName = "1";
    }

    //领取奖励
    public void OnReceiveAward()
    {
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        dto.uiCallbackParam = mData;
        GetLogic<ActivityLogic>().SendExchangeDailyMsg(dto);
        // Marked received locally before the reply arrives; the next SetData call replaces this
        // with the entry's receivedState.
        mData.receivedState = 2;
        // 暂时存
        SetItemState(mData.receivedState);
    }
}
