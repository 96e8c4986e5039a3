/*
 * Shows one summer activity reward row. SetData fills up to icons.Length icon and count slots: the
 * bone reward first if there is one, then each "id_count" string of items. It re-centres the shown
 * slots through SetItemPosition and shows the description or VIP labels according to
 * SummerActivityMgr's current panel index. receivedState picks the button's look. OnReceiveAward
 * sends the claim message for the current panel and marks the row received at once, without
 * waiting for the reply.
 */
using System;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using UnityEngine;


public class SummerActivityWrapItem : Com.Zalsafen.Common.UI.YxWrapItemAttr
{
    public UITexture[] icons;
    public UILabel[] lblNums;
    public Transform[] items;

    public SummerActivityData mData;
    public UILabel des;

    public GameObject btnReceive;
    public UILabel lblBtnReceive;
    public GameObject flagReceived;
    public UILabel lblReceived;
    public UILabel lblVip;
    public UILabel lblVipGet;

    /// <summary>
    /// Fixed x positions for centring 3, 2 or 1 shown slots; any other count leaves the positions
    /// unchanged.
    /// </summary>
    private int[] positionXForNum3 = { -240, -120, 0 };
    private int[] positionXForNum2 = { -170, -20 };
    private int positionXForNum1 = -50;


    // Use this for initialization
    void Start()
    {
        InitText();
    }
  
    private void InitText()
    {
        FreshLanguage();
        lblBtnReceive.text =  LocalLang.VIP.VIP_GET_ENERGY;
        lblReceived.text = LocalLang.VIP.VIP_GOT_ENERGY;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { des, lblBtnReceive, lblReceived, lblVip, lblVipGet });
        for (int i = 0; i < lblNums.Length; i++)
        {
            GameTool.SetUILabelFont(new UILabel[] { lblNums[i] });
        }
    }

    public override void SetData(Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        mData = (SummerActivityData)data;
        if (mData == null)
            return;
        
        // mData.items must be non-null, and each entry must contain a '_' so that it splits into
        // an id and a count.
        int refCount = mData.items.Length;
        int startIndex = 0;
        int showCount = 0;
        // A positive awardBone takes slot 0 and shifts the item strings to start at slot 1. With
        // awardBone 50 and two items, slot 0 shows the bone icon with "X50", slots 1 and 2 show
        // the items, and showCount is 3.
        if (mData.awardBone > 0)
        {
            GameTool.LoadAndSetIconTexure("60b00101", icons[0]);
            lblNums[0].text = "X" + mData.awardBone;
            icons[0].gameObject.SetActive(true);
            lblNums[0].gameObject.SetActive(true);
            startIndex = 1;
            showCount ++;
        }
        for (int i = startIndex; i < icons.Length; i++)
        {
            // A null slot is skipped without counting, and the item string that maps to it,
            // items[i - startIndex], is not shown anywhere.
            if (icons[i] == null)
            {
                continue;
            }

            // Slots beyond the item count are hidden. When there is a bone reward, slot 0 is
            // outside this loop and is never hidden here.
            if (i - startIndex < refCount)
            {
                string[] datas = mData.items[i - startIndex].Split('_');
                string id = datas[0];
                string num = datas[1];
                GameTool.LoadAndSetIconTexure(id, icons[i]);
                lblNums[i].text = "X" + num;

                icons[i].gameObject.SetActive(true);
                lblNums[i].gameObject.SetActive(true);
                showCount++;
            }
            else
            {
                icons[i].gameObject.SetActive(false);
                lblNums[i].gameObject.SetActive(false);
            }
        }
        if (showCount > 0)
        {
            SetItemPosition(showCount);
        }

        des.gameObject.SetActive(false);
        lblVip.gameObject.SetActive(false);
        lblVipGet.gameObject.SetActive(false);
        // Panel 2 shows the required-bone text and panel 3 the required VIP level. Other panels
        // show neither, since all three labels were hidden just above.
        if (SummerActivityMgr.i.CurrentPanelIdx == 2)
        {
            des.gameObject.SetActive(true);
            des.text = string.Format(LocalLang.GET_RECHARGE_AWARD, mData.requiredBone);
        }
        else if (SummerActivityMgr.i.CurrentPanelIdx == 3)
        {       
            lblVip.gameObject.SetActive(true);
            lblVipGet.gameObject.SetActive(true);
            lblVip.text = "VIP" + mData.requiredVip;
            lblVipGet.text = LocalLang.CAN_GET_AWARD;
        }

        SetItemState(mData.receivedState);
    }

    private void SetItemPosition(int count)
    {
        if (count==1)
        {
            Vector3 tempVector = items[0].localPosition;
            tempVector.x = positionXForNum1;
            items[0].localPosition = tempVector;
        }
        else if (count == 2)
        {
            Vector3 tempVector1 = items[0].localPosition;
            tempVector1.x = positionXForNum2[0];
            items[0].localPosition = tempVector1;

            Vector3 tempVector2 = items[1].localPosition;
            tempVector2.x = positionXForNum2[1];
            items[1].localPosition = tempVector2;
        }
        else if (count == 3)
        {
            Vector3 tempVector1 = items[0].localPosition;
            tempVector1.x = positionXForNum3[0];
            items[0].localPosition = tempVector1;

            Vector3 tempVector2 = items[1].localPosition;
            tempVector2.x = positionXForNum3[1];
            items[1].localPosition = tempVector2;

            Vector3 tempVector3 = items[2].localPosition;
            tempVector3.x = positionXForNum3[2];
            items[2].localPosition = tempVector3;
        }
    }

    //领取按钮，控制领取按钮的显示
    public void SetItemState(int state)
    {
        // State 2 shows the received flag instead of the button. The button is clickable only in
        // state 1, and state 0 selects a different sprite name from every other state.
        btnReceive.SetActive(state != 2);
        flagReceived.SetActive(state == 2);
        btnReceive.GetComponent<BoxCollider>().enabled = state == 1;
        btnReceive.GetComponent<UISprite>().spriteName = state == 0 ? "2" : "11";
        
    }

    //领取奖励
    public void OnReceiveAward()
    {
        ActivityDto dto = GameTool.GetDto<ActivityDto>();
        dto.id = mData.id;
                Debug.LogError("id : " + dto.id);
        dto.uiCallback = SummerActivityUI.SummerActivityUICallBack;
        dto.uiCallbackParam = mData;
        // The panel index picks the message: 1 daily, 2 pay point, 3 VIP. Any other index sends
        // nothing but still marks the row received below.
        if (SummerActivityMgr.i.CurrentPanelIdx.ToString() == "1")
        {
            GetLogic<ActivityLogic>().SendExchangeDailyMsg(dto);
        }
        else if (SummerActivityMgr.i.CurrentPanelIdx.ToString() == "2")
        {
            GetLogic<ActivityLogic>().SendExchangePayPointMsg(dto);
        }
        else if (SummerActivityMgr.i.CurrentPanelIdx.ToString() == "3")
        {
            GetLogic<ActivityLogic>().SendExchangeVipMsg(dto);
        }
        // The state is changed locally before any reply, so the row shows as received until the
        // next SetData overwrites receivedState.
        mData.receivedState = 2;
        // 暂时存
        SetItemState(mData.receivedState);
    }
}
