/*
 * Fills one row of a trade list from a TradeData and handles clicks on it. SetData casts the data,
 * keeps it in mData and writes the labels: seller, price with a currency flag, time left as hours
 * and minutes, and either an item icon with an optional fill bar or a pet icon with a blood text.
 * The button handler reads mData later. OnBtnClick sends the buy button to a confirm dialog, whose
 * callback BuyCallFunc checks funds and pet capacity before calling TradeLogic.BuyItem. A click on
 * the row itself opens the description. Start applies fonts and sets the button text.
 */
using System;

using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;

using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

using UnityEngine;
using UnityEngine.SceneManagement;

public class TradeWrapItem : YxWrapItemAttr {

    public GameObject btnBuy;
    public GameObject petDes ;

    public UILabel lblPetDes;
    public UILabel lblBtnBuy;
    public UILabel userName;
    public UILabel userPlate;
    public UILabel expireTime;
    public UILabel price;
    public UILabel itemDes;
    public UISprite flagMoney;
    public UITexture texIcon;
    public GameObject itemLastNum;
    public UISprite sprLastNum;

    private TradeData mData;

    /// <summary>
    /// sprY is the fixed bar height and sprMaxX the bar width at full fill.
    /// </summary>
    private int sprY=14;
    public int sprMaxX=138;

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(
            lblPetDes,
            lblBtnBuy,
            userName,
            userPlate,
            expireTime,
            price,
            itemDes
        );

    }

    // Use this for initialization
    void Start () {
        FreshLanguage();
        InitUIText();
    }


    void InitUIText()
    {
        lblBtnBuy.text = LocalLang.BUY;
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0) {
        // The cast throws if data is not a TradeData. Click handling reads mData, so SetData must
        // run before any button press.
        mData = (TradeData)data;

        // Without userData, the name and plate labels keep whatever text they already had.
        if (mData.userData != null)
        {
            userName.text = mData.userData.m_NickName;
            userPlate.text = mData.userData.nPlate.ToString();
        }
        
        price.text = mData.price.ToString();
        itemDes.text = mData.itemDes;


        // Price types other than these two leave flagMoney's sprite unchanged.
        if (mData.priceType == (int)ResourceTypeEnums.COIN)//金币
        {
            flagMoney.spriteName = "flag_coin";
        }
        else if (mData.priceType == (int)ResourceTypeEnums.BONE)
        {
            flagMoney.spriteName = "flag_bone";
        }

   
        // The result is negative once the expiry has passed, which the checks below turn into
        // zeros.
        TimeSpan timeLeft = CommonUtils.DateParse(mData.expire) - CommonUtils.DateParse(BaseData.nowServerTime);
        String strTimeSpan = string.Empty;

        // Truncated TotalHours is used, not the Hours part, so whole days fold into the hour
        // count. For example, 1 day 2 h 5 min shows "26:5". Minutes are not zero-padded, so 3 h 7
        // min shows "3:7", and an expired entry shows "0:0".
        if ((int)timeLeft.TotalHours > 0)
        {
            strTimeSpan += ((int)timeLeft.TotalHours).ToString();
        }
        else
        {
            strTimeSpan += "0";
        }

        strTimeSpan += ":";

        if (timeLeft.Minutes > 0)
        {
            strTimeSpan += timeLeft.Minutes.ToString();
        }
        else
        {
            strTimeSpan += "0";
        }

        expireTime.text = strTimeSpan;



        // The bar is hidden first so that it appears only for items whose std.isBar is set.
        itemLastNum.SetActive(false);
        if (mData.item != null)//道具
        {
            texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/" + mData.item.sId, true);

            // If both item and petData are set, the pet branch below runs afterwards, replaces the
            // icon and shows petDes again.
            petDes.SetActive(false);
            if (mData.item.std.isBar)
            {
                float per = mData.item.per;
                per = Mathf.Clamp01(per);
                itemLastNum.SetActive(true);
                // Example: with sprMaxX 138 and per 0.5, the width is (int)69.0 = 69 and the
                // height is 14. At per 0.04 the fill sprite is hidden instead of being drawn about
                // 5 px wide.
                if (per < 0.05f)
                {
                    sprLastNum.gameObject.SetActive(false);
                }
                else
                {
                    sprLastNum.gameObject.SetActive(true);
                    float fWidth = sprMaxX * per;
                    int nwidth = (int)fWidth;
                    sprLastNum.SetDimensions(nwidth, sprY);
                }
            }
        }

        if (mData.petData != null)//宠物
        {
            texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/" + GameTool.GetPetIconSpriteName(mData.petData.m_PetType), true);
            lblPetDes.text = LocalLang.MIXED_DEGREE + ":" + mData.petData.hunXue;
            // A positive chunZhong replaces the mixed-degree text with the pure-blood text.
            if (mData.petData.chunZhong > 0)
            {
                lblPetDes.text = LocalLang.PURE_BLOOD +":"+ mData.petData.chunZhong;
            }
            petDes.SetActive(true);
        }

    }

    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();

        // Any object other than the buy button or this row only plays the click sound.
        if (btnBuy == obj)
        {
            BuyItem();
        }
        else if (gameObject == obj)
        {
            ShowItemDes();
        }
    }


    public void BuyItem()
    {
        DebugTool.Log("BuyItem");

        // The funds and capacity checks run only after the player confirms, inside BuyCallFunc.
        TipMgr.i.Confirm(LocalLang.TRADE.TRADE_CONFIRM_BUY, new CallFunc(BuyCallFunc));
    }


    public void ShowItemDes()
    {
        DebugTool.Log("ShowItemDes");
        GameBridge.logicMgr.GetLogic<TradeLogic>().ShowTradeDes(mData);
    }

    public void BuyCallFunc(object param)
    {
        // The literal price type 1 is checked against Gold and 2 against Bone. Any other type
        // skips the funds check. An entry with neither item nor petData reaches BuyItem with no
        // checks at all.
        if (mData.item != null)
        {
            int needPrice = mData.price;
            if (mData.priceType == 1)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < needPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD_BUY);
                    return;
                }
            }
            else if (mData.priceType == 2)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone < needPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE_BUY);
                    return;
                }
            }
        }

        if (mData.petData != null)
        {
            int needPrice = mData.price;
            if (mData.priceType == 1)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < needPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD_BUY);
                    return;
                }
            }
            else if (mData.priceType == 2)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone < needPrice)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE_BUY);
                    return;
                }
            }

            // Free slots are maxAdoptNumber minus the visible pets. For example, max 5 with 5
            // visible gives 0, which blocks the buy unless the pet's m_UserId is the player's own
            // id.
            int iCanSetNum = UserMgr.i.MyUserData.maxAdoptNumber - UserMgr.i.MyUserData.GetAllVisablePetDatas(true).Count;
            bool needCheck = true ;
            if (mData.petData.m_UserId == UserMgr.i.MyUserData.strUserId)
            {
                needCheck = false;
            }
            if (iCanSetNum <= 0&& needCheck)
            {
                NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_PETS_CAPACITY);
                return;
            }
        }


        // Reached only after every applicable check has passed; each failing check returns early
        // with a notice.
        GameBridge.logicMgr.GetLogic<TradeLogic>().BuyItem(mData);
    }

}
