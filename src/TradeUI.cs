/*
 * Runs the trading market screen. It shows paged listings for items, pets and the player's own
 * listings, and lets the player list an item or pet for sale, buy a listing, take a listing down
 * and manage a trade password. Button handlers build TradeDto requests through the Send* methods
 * and pass them to TradeLogic, which holds the page data. Every trade reply comes back through
 * TradeUICallBack, which calls OnTab with sendMsg false so the tab is redrawn without sending
 * another request; SetTradePages is the public entry that draws a page. Selling runs in this
 * order: OpenAddItemPanel resets the panel, the bag or pet list feeds SetSoldItem, and confirm
 * fills mSoldItem in SetSoldTradeData and checks fee and price before SendAddItemMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The handlers OnBtnClick, OnAddPanelBtnClick and OnPressRot compare the clicked GameObject
/// against these public widget fields to choose an action, so a widget that is not assigned to its
/// field does nothing except play the click sound.
/// </summary>
public class TradeUI : YxBaseUI
{
    /// <summary>
    /// Default text placed in the price field by InitText and ResetAddItemPanel. It equals the
    /// lowest price that the confirm step accepts, because a parsed price below 2 is rejected.
    /// </summary>
    private const string DFT_PRICE = "2";
    /// <summary>
    /// Set in Awake to the instance that woke up last, and read through the i property.
    /// </summary>
    private static TradeUI _i;
    public GameObject btnClose;

    public GameObject tabItems;
    public UILabel lblItems;

    public GameObject tabPets;
    public UILabel lblPets;

    public GameObject tabMyItems;
    public UILabel lblMyItems;

    public GameObject panelDes;
    public GameObject btnCloseDes;
    public GameObject petDes;

    public GameObject leftRot;
    public GameObject rightRot;

    public UILabel lblPetDes;
    public UILabel lblItemDes;
    /// <summary>
    /// The 3D preview built by ShowTradeDes. Update spins it while a rotate button is held, and
    /// closing the description panel destroys it.
    /// </summary>
    private GameObject showedObj;

    public GameObject tradeItemList;
    public YxUIWrapContent wrapContent;

    public GameObject myTradeItemList;
    public YxUIWrapContent myWrapContent;

    public Transform itemObjParent;
    public Transform inputPwdPanel;
    public Transform setPwdPanel;
    public Transform chgPwdPanel;
    public Transform fogotPwdPanel;

    public UIInput inputPwdInput;
    public UIInput setPwdInput;
    public UIInput chgPwdOldInput;
    public UIInput chgPwdNewInput;
    public UIInput fogotPwdInput;

    public UILabel lblInputPwdInput;
    public UILabel lblSetPwdInput;
    public UILabel lblChgPwdInputOld;
    public UILabel lblChgPwdInputNew;
    public UILabel lblFogotPwdInput;

    public UILabel lblChgPwdOldPwd;
    public UILabel lblChgPwdNewPwd;
    public UILabel lblChgPwdForgotPwd;
    public UILabel lblInputPwdChgPwdBtn;
    public UILabel lblInputPwdFogotPwdBtn;
    public UILabel lblInputPwdTitle;
    public UILabel lblSetPwdTitle;
    public UILabel lblChgPwdTitle;
    public UILabel lblFogotPwdTitle;
    public UILabel lblBtnInputPwdOk;
    public UILabel lblBtnSetPwdOK;
    public UILabel lblBtnChgPwdOK;
    public UILabel lblBtnFogotPwdOK;

    public GameObject btnAddItem;

    public GameObject btnJumpPage;
    public GameObject btnLeftPage;
    public GameObject btnRightPage;
    public GameObject btnRefresh;
    public UILabel lblBtnRefresh;

    public UILabel lblBtnAddItem;
    public UILabel lblJump;
    public UILabel lblBtnJump;
    public UILabel lblCurrentPage;
    public UIInput jumpInput;
    public UILabel lblInputJump;

    public UILabel lblCoin;
    public UILabel lblBone;
    public UILabel lblBindBone;

    public GameObject chooseTypePanel;
    public GameObject btnChooseItem;
    public GameObject btnChoosePet;
    public UILabel lblChooseItem;
    public UILabel lblChoosePet;

    public GameObject shadowDepth1;
    public GameObject shadowDepth2;
    public GameObject shadowDepth3;
    public GameObject shadowDepth4;

    public GameObject panelAddItem;
    public GameObject btnAddFood;
    public GameObject btnAddDress;
    public GameObject btnAddPaint;
    public GameObject btnAddYardPaint;
    public GameObject btnAddStreetPaint;
    public GameObject btnAddPets;
    public GameObject btnCloseAddPanel;

    public GameObject btnConfirmAddItem;

    public GameObject btnLeftTime;
    public GameObject btnRightTime;
    public GameObject btnChooseCoin;
    public GameObject btnChooseBone;

    public GameObject objFlagCoin;
    public GameObject objFlagBone;

    public UIInput priceInput;
    public UIInput itemDesInput;

    public UILabel lblInputPrice;
    public UILabel lblInputDes;
    public UILabel lblItemName;
    public UILabel textTime;
    public UILabel textPrice;
    public UILabel textFee;
    public UILabel lblPriceType;
    public UILabel lblFee;
    public UILabel lblTime;
    public UILabel lblBtnConfirmAddItem;

    public UITexture texAddedItem;

    public GameObject myPetsList;
    public YxUIWrapContent myPetsWrapContent;
    /// <summary>
    /// The listing being prepared. ResetAddItemPanel replaces it with an empty TradeData,
    /// SetSoldItem fills it when the player picks a bag item or pet, and SetSoldTradeData adds
    /// type, price, currency, description and time limit before it is sent.
    /// </summary>
    private TradeData mSoldItem;
    /// <summary>
    /// Index into TradeLogic's fee table for the chosen listing duration. Indexes 0 and 1 are two
    /// alternative starting entries, chosen by IfCanUseCoin. The time arrows move from either of
    /// them to 2 and then upward one entry at a time.
    /// </summary>
    private int mFeeIdx = 0;

    /// <summary>
    /// Currency of the asking price, stored as a ResourceTypeEnums value. SetPriceType switches it,
    /// and ResetAddItemPanel sets it back to COIN.
    /// </summary>
    private int priceType = 1;
    /// <summary>
    /// Written by every SendGetMyDataMsg call and read when the own-listings reply arrives. When it
    /// is false, the data loads without switching to the own-listings tab.
    /// </summary>
    private bool needFresh = true;

    private TradeLogic tradeLogic;
    /// <summary>
    /// Selects what the password panel confirms. InputCorrectPwd sends the pending listing for
    /// FROM_SALE and buys tradeData for any other value.
    /// </summary>
    private int from;
    /// <summary>
    /// The listing to buy once the password is confirmed. ShowInputPwdPanel sets it.
    /// </summary>
    private TradeData tradeData;

    /// <summary>
    /// Values for the from argument of ShowInputPwdPanel.
    /// </summary>
    public const int FROM_SALE = 0;
    public const int FROM_BUY = 1;

    /// <summary>
    /// State of the held rotate button. OnPressRot sets the flag and the direction (-1 for left, 1
    /// for right), and OnReleaseRot clears the flag.
    /// </summary>
    private bool isCanRotate = false;
    private int rotateFlag = 1;

    /// <summary>
    /// Blocks a second forgotten-password request while one is still waiting for FindCallback.
    /// </summary>
    private bool isFinding;


    public static TradeUI i
    {
        get { return _i; }
    }
    // Use this for initialization 
    void Awake()
    {
        // Awake registers the instance, fetches TradeLogic, applies fonts and subscribes to the
        // three money events. CloseUI removes these subscriptions again.
        _i = this;
        

        tradeLogic = GetLogic<TradeLogic>();
      
        FreshLanguage();

        MoneyData.BindBoneChanged += MoneyData_BindBoneChanged;
        MoneyData.BoneChanged += MoneyData_BoneChanged;
        MoneyData.GoldChanged += MoneyData_GoldChanged;
    }

    void Start()
    {
        InitText();
        // The end and head callbacks of the main list drive the older-data request. The wrap
        // content receives the 250 offset together with them.
        wrapContent.gotoEndFreshDelegate = ToEndUpdateCallBack;
        wrapContent.gotoHeadFreshDelegate = ToHeadUpdateCallBack;
        wrapContent.CallBackOffset = 250;

        // Every overlay and both lists start hidden. SetPageData shows the matching list again
        // once a page is drawn.
        panelDes.SetActive(false);
        chooseTypePanel.SetActive(false);
        panelAddItem.SetActive(false);
        tradeItemList.SetActive(false);
        myTradeItemList.SetActive(false);

        // Depth 1 is the shadow level used for the bare screen with no overlay open.
        SetShadow(1);

        // Opens the items tab, which sends a request for item listings only if TradeLogic allows a
        // tab refresh.
        OnTab(tabItems);

        // Preloads the player's own listings with needFresh false, so the reply does not switch
        // away from the items tab.
        TradeData td = new TradeData();
        td.userData = UserMgr.i.MyUserData;
        td.type = (int)TradeType.MYITEM;
        SendGetMyDataMsg(td,false);

    }
	
    void Update()
    {
        // Spins only while a rotate button is held. The rate is 100 degrees per second times
        // rotateFlag, so at 60 frames per second each frame turns about 1.67 degrees.
        if (isCanRotate && showedObj != null)
        {
            showedObj.transform.Rotate(Vector3.up * Time.deltaTime * rotateFlag * 100, Space.World);
        }
    }

    /// <summary>
    /// Applies the current language's font to each label in this list. A label that is not listed
    /// here keeps whatever font it already had.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]
        {
            lblItems, 
            lblPets, 
            lblMyItems, 
            lblPetDes, 
            lblItemDes, 
            lblBtnAddItem, 
            lblJump, 
            lblBtnJump, 
            lblCurrentPage, 
            lblCoin, 
            lblBone, 
            lblBindBone, 
            lblChooseItem, 
            lblChoosePet, 
            lblInputPrice, 
            lblInputDes, 
            lblItemName, 
            textTime, 
            textPrice, 
            textFee, 
            lblFee, 
            lblTime, 
            lblBtnConfirmAddItem, 
            lblBtnRefresh, 
            lblPriceType, 
            lblInputPwdInput, 
            lblInputPwdTitle, 
            lblBtnInputPwdOk, 
            lblInputPwdFogotPwdBtn, 
            lblInputPwdChgPwdBtn, 
            lblSetPwdInput, 
            lblSetPwdTitle, 
            lblBtnSetPwdOK, 
            lblChgPwdInputNew, 
            lblChgPwdInputOld, 
            lblChgPwdTitle, 
            lblBtnChgPwdOK, 
            lblChgPwdForgotPwd, 
            lblFogotPwdInput, 
            lblFogotPwdTitle, 
            lblBtnFogotPwdOK
        });
    }

    /// <summary>
    /// The three MoneyData handlers each write the new balance into their label. They stay
    /// subscribed from Awake until CloseUI.
    /// </summary>
    public void MoneyData_BindBoneChanged(int val)
    {
        lblBindBone.text = val.ToString();
    }

    public void MoneyData_BoneChanged(int val)
    {
        lblBone.text = val.ToString();
    }

    public void MoneyData_GoldChanged(int val)
    {
        lblCoin.text = val.ToString();
    }

    /// <summary>
    /// Fills every static text, shows the current balances, selects fee entry 0 and coin pricing,
    /// resets the sale inputs, and hides the four password panels.
    /// </summary>
    private void InitText()
    {
        lblItems.text = LocalLang.TRADE.TRADE_ITEMS;
        lblPets.text = LocalLang.TRADE.TRADE_PETS;
        lblMyItems.text = LocalLang.TRADE.TRADE_MY_ITEMS;
        lblBtnAddItem.text = LocalLang.TRADE.TRADE_ADD_ITEM;
        lblJump.text = LocalLang.TRADE.TRADE_JUMP_TO;
        lblBtnJump.text = LocalLang.OKBTN;
        lblBtnRefresh.text = LocalLang.TRADE.TRADE_REFRESH;

        // Placeholder counter reading 0 / 0 inside NGUI color tags. SetPageNumber replaces it when
        // the first page is drawn.
        lblCurrentPage.text = "[87C09A]" + 0 + "[-]" + "  [E36F47]" + "/  " + 0 + "[-]";

        jumpInput.value = "1";

        
        lblCoin.text = UserMgr.i.MyUserData.moneyData.Gold.ToString();
        lblBone.text = UserMgr.i.MyUserData.moneyData.Bone.ToString();
        lblBindBone.text = UserMgr.i.MyUserData.moneyData.BindBone.ToString();
        lblChooseItem.text = LocalLang.TRADE.TRADE_GOON_ADD_ITEM;
        lblChoosePet.text = LocalLang.TRADE.TRADE_REMOVE_ITEM;
        lblPriceType.text = LocalLang.GOLD;

        textTime.text = LocalLang.TRADE.TRADE_TIME;
        textPrice.text = LocalLang.TRADE.TRADE_PRICE;
        textFee.text = LocalLang.TRADE.TRADE_FEE;
        lblItemName.text = string.Empty;

        // Always shows fee entry 0 with the coin suffix. ResetAddItemPanel chooses entry 0 or 1
        // and runs before the add panel is shown, so these texts are replaced by then.
        mFeeIdx = 0;
        TradeFeeData data = tradeLogic.GetFeeData(mFeeIdx);
        lblTime.text = string.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, data.time);
        lblFee.text = data.feeCount + LocalLang.TRADE.TRADE_FEE_COIN;
        lblBtnConfirmAddItem.text = LocalLang.OKBTN;

        objFlagCoin.SetActive(true);
        objFlagBone.SetActive(false);

        texAddedItem.mainTexture = null;
        priceInput.value = DFT_PRICE;

        myPetsList.SetActive(false);

        itemDesInput.value = LocalLang.TRADE.TRADE_DES;

        //密码界面
        lblInputPwdTitle.text = LocalLang.INPUT_PWD;
        lblSetPwdTitle.text = LocalLang.SET_PWD;
        lblChgPwdTitle.text = LocalLang.CHG_PWD;
        lblFogotPwdTitle.text = LocalLang.FORGOT_PWD;

        lblInputPwdInput.text = LocalLang.INPUT_TRADE_PWD_HERE;
        lblSetPwdInput.text = LocalLang.INPUT_TRADE_PWD_HERE;
        lblChgPwdInputOld.text = LocalLang.INPUT_OLD_PWD;

        lblChgPwdInputNew.text = LocalLang.INPUT_NEW_PWD;
        lblFogotPwdInput.text = LocalLang.INPUT_NEW_PWD;
        lblBtnInputPwdOk.text = LocalLang.OKBTN;

        lblBtnSetPwdOK.text = LocalLang.OKBTN;
        lblBtnChgPwdOK.text = LocalLang.OKBTN;
        lblBtnFogotPwdOK.text = LocalLang.OKBTN;
        lblInputPwdChgPwdBtn.text = LocalLang.CHG_PWD;
        lblInputPwdFogotPwdBtn.text = LocalLang.FORGOT_PWD;
        lblChgPwdOldPwd.text = LocalLang.OLD_PWD;
        lblChgPwdNewPwd.text = LocalLang.NEW_PWD;
        lblChgPwdForgotPwd.text = LocalLang.FORGOT_PWD;

        GameTool.SetActive(false, inputPwdPanel, setPwdPanel, chgPwdPanel, fogotPwdPanel);

        // Opening the market counts as one step of the open-market task action.
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_MARKET_OPEN_MARKET, 1, true, string.Empty, false);
    }

    /// <summary>
    /// Opening is delegated entirely to MarketUI.
    /// </summary>
    public static void OpenUI()
    {
        MarketUI.OpenUI();
    }

    /// <summary>
    /// Clears TradeLogic's data and removes the money subscriptions before MarketUI closes, so
    /// balance events stop reaching this screen's labels.
    /// </summary>
    public void CloseUI()
    {
        tradeLogic.ClearData();
        MoneyData.BindBoneChanged -= MoneyData_BindBoneChanged;
        MoneyData.BoneChanged -= MoneyData_BoneChanged;
        MoneyData.GoldChanged -= MoneyData_GoldChanged;

        MarketUI.i.CloseUI();
    }

    /// <summary>
    /// Shows exactly one shadow for depths 1 to 4 and hides all four for any other value. Callers
    /// use 1 for the base screen, 2 for the description panel, 3 for the choice panel and 4 for the
    /// add panel.
    /// </summary>
    private void SetShadow(int depth)
    {
        shadowDepth1.SetActive(false);
        shadowDepth2.SetActive(false);
        shadowDepth3.SetActive(false);
        shadowDepth4.SetActive(false);
        if (depth == 1)
        {
            shadowDepth1.SetActive(true);
        }
        if (depth == 2)
        {
            shadowDepth2.SetActive(true);
        }
        if (depth == 3)
        {
            shadowDepth3.SetActive(true);
        }
        if (depth == 4)
        {
            shadowDepth4.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the click sound, then runs the first branch whose button matches obj. An object that
    /// matches no branch only plays the sound.
    /// </summary>
    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == btnClose) { CloseUI(); }

        else if (obj == tabItems) //道具交易
        {
            OnTab(tabItems);
        }
        else if (obj == tabPets) //宠物交易
        {
            OnTab(tabPets);
        }
        else if (obj == tabMyItems) //我的交易
        {
            OnTab(tabMyItems);
        }

        else if (obj == btnCloseDes)
        {
            // Also stops the spin and destroys the preview, so the next ShowTradeDes starts with
            // an empty preview slot.
            panelDes.SetActive(false);
            isCanRotate = false;
            SetShadow(1);
            if (showedObj != null)
            {
                GameObject.Destroy(showedObj);
            }
        }

        else if (obj == btnAddItem)
        {
            //弹出增加道具界面
            DebugTool.Log("btnAddItem!");
            OpenAddItemPanel();
            

        }
        else if (obj == btnJumpPage)
        {
            DebugTool.Log("btnJumpPage!");
            JumpPage();
        }
        else if (obj == btnLeftPage)
        {
            DebugTool.Log("btnLeftPage!");
            // Paging arrows only move through TradeLogic's pages. SetPageNumber enables or
            // disables their colliders at the first and last page.
            tradeLogic.GoToForwardPage();
        }
        else if (obj == btnRightPage)
        {
            DebugTool.Log("btnRightPage!");
            tradeLogic.GoToNextPage();
        }

        else if (obj == chooseTypePanel)
        {
            // Clicking the choice panel's own background dismisses it.
            chooseTypePanel.SetActive(false);
            SetShadow(1);
        }
        else if (obj == btnChooseItem)
        {
            DebugTool.Log("btnAddItem!");
            chooseTypePanel.SetActive(false);
            SetShadow(1);
            // Relists the selected own listing. The add panel opens with the item limit skipped
            // (igNore true), then the bag setup that OpenAddItemPanel made is undone and all
            // category highlights are cleared.
            TradeData data = tradeLogic.GetSelectesTradeData();
            data.userData = UserMgr.i.MyUserData;
            OpenAddItemPanel(true);

            LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "FullScreenLayer");
            UIParent.GetUI<BagUI>().HideBtnRecycle(false);
            UIParent.GetUI<BagUI>().HideBtnShop(false);
            UIParent.GetUI<BagUI>().OnClickClose(null);
            SetBagBtnSprite(null);

            // Must run after OpenAddItemPanel, whose reset replaces mSoldItem with an empty
            // TradeData and clears the icon.
            SetSoldItem(data);
        
        }
        else if (obj == btnChoosePet)
        {
            DebugTool.Log("btnRemovePet!");
            chooseTypePanel.SetActive(false);
            SetShadow(1);
            // Takes the selected own listing off sale. On success, TradeUICallBack puts the
            // returned item or pet back into local state.
            TradeData data = tradeLogic.GetSelectesTradeData();
            data.userData = UserMgr.i.MyUserData;
            SendRemoveItemMsg(data);
        }
        else if (obj == btnRefresh)
        {
            tradeLogic.DoRefresh();
        }
    }

    /// <summary>
    /// Stores the action and listing that the password will confirm. InputCorrectPwd reads both
    /// when OK is pressed.
    /// </summary>
    public void ShowInputPwdPanel(bool visible, TradeData data, int from)
    {
        this.from = from;
        this.tradeData = data;
        GameTool.SetActive(visible, inputPwdPanel);
    }

    public void OnClickSetTradePwd(object param)
    {
        GameTool.SetActive(true, setPwdPanel);
    }

    /// <summary>
    /// Hides both lists, tells TradeLogic which tab is open and marks the tab button. It asks the
    /// server for data only when sendMsg is true and CanDoTabRefresh agrees, so redrawing from a
    /// reply does not itself send a request.
    /// </summary>
    private void OnTab(GameObject obj, bool sendMsg = true)
    {
        AudioFactory.i.PlayBtnClickOk();
        tradeItemList.SetActive(false);
        myTradeItemList.SetActive(false);
        if (obj == tabItems)
        {
            tradeLogic.OnTab(TradeType.ITEMS);
            SetTabsState(TradeType.ITEMS);

            if (sendMsg && tradeLogic.CanDoTabRefresh(TradeType.ITEMS))
            {
                SendGetNewDataMsg(TradeType.ITEMS);
            }
        }
        else if (obj == tabPets)
        {
            tradeLogic.OnTab(TradeType.PETS);

            SetTabsState(TradeType.PETS);

            if (sendMsg && tradeLogic.CanDoTabRefresh(TradeType.PETS))
            {
                SendGetNewDataMsg(TradeType.PETS);
            }



        }
        else if (obj == tabMyItems)
        {
            tradeLogic.OnTab(TradeType.MYITEM);

            SetTabsState(TradeType.MYITEM);

            if (sendMsg && tradeLogic.CanDoTabRefresh(TradeType.MYITEM))
            {
                // Own listings use a separate request keyed by the user id. needFresh is true so
                // that the reply switches to this tab.
                TradeData tdata = new TradeData();
                tdata.userData = UserMgr.i.MyUserData;
                tdata.type = (int)TradeType.MYITEM;
                SendGetMyDataMsg(tdata, true);
            }


        }
    }

    /// <summary>
    /// Empty input leaves the page unchanged. Otherwise the field is rewritten with the page
    /// TradeLogic ends up on after the jump.
    /// </summary>
    private void JumpPage()
    {
        if (jumpInput.value == string.Empty)
        {
            return;
        }

        // Text that is no page number reads as 0, which goes to the first page.
        int page = CommonUtils.ParseInt(jumpInput.value);

        tradeLogic.JumpToPage(page);

        jumpInput.value = tradeLogic.GetCurrentPage().ToString();
    }

    /// <summary>
    /// Reached when the main list scrolls to its end. Own listings are skipped.
    /// </summary>
    public void ToEndUpdateCallBack()
    {
        if (tradeLogic.GetCurrentTradeType() == TradeType.MYITEM)
        {
            return;
        }

        DebugTool.Log("ToEndUpdateCallBack");

        // Before the last known page only a log line is written. On the last page, older listings
        // are requested using the smallest id TradeLogic holds.
        if (tradeLogic.GetCurrentPage() < tradeLogic.GetCurrentTradeMaxPage())
        {
            DebugTool.Log("GoToNextPage");
        }
        else if (tradeLogic.GetCurrentPage() == tradeLogic.GetCurrentTradeMaxPage())
        {
            DebugTool.Log("请求以前的数据");
            //请求以前的数据
            SendGetPastDataMsg(tradeLogic.GetCurrentTradeType());
        }
    }

    /// <summary>
    /// Reached when the main list scrolls to its head. Both branches only write log lines and no
    /// request is sent.
    /// </summary>
    public void ToHeadUpdateCallBack()
    {
        if (tradeLogic.GetCurrentTradeType() == TradeType.MYITEM)
        {
            return;
        }

        DebugTool.Log("ToHeadUpdateCallBack");

        if (tradeLogic.GetCurrentPage() > 1)
        {
            DebugTool.Log("GoToForwardPage");
        }
        else if (tradeLogic.GetCurrentPage() == 1)
        {
            DebugTool.Log("请求最新的数据");
        }
    }

    /// <summary>
    /// Builds a 3D preview for a listing. Pet data shows the pet with its blood value. A pet-type
    /// item shows a pet dressed in that item. Paint and StreetPaint furniture show their model. Any
    /// other item only sets the description text and leaves the panel closed.
    /// </summary>
    public void ShowTradeDes(TradeData data)
    {
        if (data.petData != null)//PET
        {
            leftRot.SetActive(true);
            rightRot.SetActive(true);
            petDes.SetActive(true);
            // The MIXED_DEGREE line is replaced by the PURE_BLOOD line when chunZhong is above 0,
            // so only one of them is shown.
            lblPetDes.text = LocalLang.MIXED_DEGREE+":"+ data.petData.hunXue;
            if (data.petData.chunZhong > 0)
            {
                lblPetDes.text = LocalLang.PURE_BLOOD + ":" + data.petData.chunZhong;
            }
            lblItemDes.text = data.itemDes;

            // The preview pet is moved under itemObjParent and put on the Water layer, presumably
            // so only the preview camera draws it.
            showedObj = PetFactory.GeneratePetByData(data.petData, transform);
            // Placing the pet at the anchor's origin with unit scale and turning it 180 degrees
            // about the vertical axis puts every preview in the same pose.
            showedObj.transform.parent = itemObjParent;
            showedObj.transform.localPosition = Vector3.zero;
            showedObj.transform.localScale = Vector3.one;
            showedObj.transform.localEulerAngles = new Vector3(0, 180, 0);
            LayerTool.SetLayer(showedObj, "Water");
            NNPetAI petAI = showedObj.GetComponent<NNPetAI>();
            // The beauty AI with the show_in_trade state sets the pose before the base pet script
            // is switched off.
            petAI.SetAI("beauty");
            NAIUtils.SetState(petAI, "bty", "show_in_trade");
            petAI.basePetScript.enabled = false;//暂停PET动画

            panelDes.SetActive(true);
            SetShadow(2);
        }

        if (data.item != null)
        {
            leftRot.SetActive(false);
            rightRot.SetActive(false);
            petDes.SetActive(false);

            lblItemDes.text = data.itemDes;

            if (data.item.Type == (int)ItemTypes.PET)
            {
                // The model comes from GlobalParameters.CurSelectedMyPetData rather than from the
                // listing, and is then dressed with the listed item's id.
                showedObj = PetFactory.GeneratePetByData(GlobalParameters.CurSelectedMyPetData, transform);
                showedObj.name = "TradeShowPet";
                showedObj.transform.parent = itemObjParent;
                showedObj.transform.localPosition = Vector3.zero;
                showedObj.transform.localScale = Vector3.one;
                showedObj.transform.localEulerAngles = new Vector3(0, 180, 0);
                LayerTool.SetLayer(showedObj, "Water");

                NNPetAI petAI = showedObj.GetComponent<NNPetAI>();
                petAI.SetAI("beauty");

                petAI.basePetScript.enabled = false;
                string[] items = {data.item.sId};
                PetDressMgr.i.HandleDressEvent(showedObj, GlobalParameters.CurSelectedMyPetData.m_PetType, items);

                leftRot.SetActive(true);
                rightRot.SetActive(true);
                panelDes.SetActive(true);
                SetShadow(2);
            }
            else if (data.item.Type == (int)ItemTypes.FURNITURE)
            {
                if (data.item.Sub == (int)ItemFurnitrueType.Paint || data.item.Sub == (int)ItemFurnitrueType.StreetPaint)
                {
                    // The model is loaded from the item's FBX path, and each direct child's
                    // renderer gets the item's texture. Deeper descendants are not changed.
                    string fbxPath = GameTool.GetFbxPathByItemId(data.item.sId);
                    showedObj = UnityTools.GetResources<GameObject>(fbxPath, true);
                    string texPath = GameTool.GetTexturePathByItemId(data.item.sId);
                    for (int i = 0; i < showedObj.transform.childCount; i++)
                    {
                        showedObj.transform.GetChild(i).gameObject.GetComponent<Renderer>().material.mainTexture =
                            UnityTools.GetResources<Texture>(texPath, true);
                    }
                    LayerTool.SetLayer(showedObj, "Water");

                    showedObj.transform.parent = itemObjParent;
                    showedObj.transform.localPosition = new Vector3(0, 0, 64);
                    showedObj.transform.localEulerAngles = new Vector3(-13, 0, 0);
                    showedObj.transform.localScale = Vector3.one * 2;

                    panelDes.SetActive(true);
                    SetShadow(2);
                }
            }
        }
    }

    /// <summary>
    /// The held button sets both the spin flag and its direction; releasing it stops the spin and
    /// keeps the current angle.
    /// </summary>
    public void OnPressRot(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        isCanRotate = true;

        if (obj == leftRot)
        {
            rotateFlag = -1;
        }
        else if (obj == rightRot)
        {
            rotateFlag = 1;
        }
    }

    public void OnReleaseRot()
    {
        isCanRotate = false;
    }

    /// <summary>
    /// Resets all three tabs to tab_off with their colliders on, then marks the given tab tab_on
    /// and turns off its collider so the open tab cannot be clicked again.
    /// </summary>
    private void SetTabsState(TradeType type)
    {
        tabItems.GetComponent<BoxCollider>().enabled = true;
        tabPets.GetComponent<BoxCollider>().enabled = true;
        tabMyItems.GetComponent<BoxCollider>().enabled = true;

        tabItems.GetComponent<UISprite>().spriteName = "tab_off";
        tabPets.GetComponent<UISprite>().spriteName = "tab_off";
        tabMyItems.GetComponent<UISprite>().spriteName = "tab_off";

        if (type == TradeType.ITEMS)
        {
            tabItems.GetComponent<BoxCollider>().enabled = false;
            tabItems.GetComponent<UISprite>().spriteName = "tab_on";
        }
        else if (type == TradeType.PETS)
        {
            tabPets.GetComponent<BoxCollider>().enabled = false;
            tabPets.GetComponent<UISprite>().spriteName = "tab_on";
        }
        else if (type == TradeType.MYITEM)
        {
            tabMyItems.GetComponent<BoxCollider>().enabled = false;
            tabMyItems.GetComponent<UISprite>().spriteName = "tab_on";
        }
    }

    /// <summary>
    /// maxPage is raised to page when it is smaller, so an empty cache on page 1 shows 1 / 1. The
    /// left arrow is off on page 1 and the right arrow is off on the last page, so on page 1 of 1
    /// both are off.
    /// </summary>
    private void SetPageNumber(int page, int maxPage)
    {
        if (maxPage < page)
        {
            maxPage = page;
        }
        lblCurrentPage.text = "[87C09A]" + page + "[-]" + "[E36F47]" + "  /  " + maxPage + "[-]";

        btnLeftPage.GetComponent<BoxCollider>().enabled = true;
        btnRightPage.GetComponent<BoxCollider>().enabled = true;

        if (page == 1)
        {
            btnLeftPage.GetComponent<BoxCollider>().enabled = false;
        }
        if (page == maxPage)
        {
            btnRightPage.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Shows the list for the given type and hides the other one. ResetPostion runs after ItemList
    /// is set so the view is repositioned for the new items.
    /// </summary>
    private void SetPageData(TradeType type, List<YxWrapItemData> itemList)
    {
        if (type == TradeType.MYITEM)
        {
            myWrapContent.ItemList = itemList;
            tradeItemList.SetActive(false);
            myTradeItemList.SetActive(true);
            myWrapContent.ResetPostion();
        }
        else
        {
            wrapContent.ItemList = itemList;
            tradeItemList.SetActive(true);
            myTradeItemList.SetActive(false);
            wrapContent.ResetPostion();
        }
    }

    /// <summary>
    /// The page count is the number of cached pages in mDic, and a page that mDic does not contain
    /// shows as an empty list. For example, page 3 with keys 1 and 2 shows 3 / 3 and an empty list.
    /// </summary>
    public void SetTradePages(TradeType type, int page, Dictionary<int, List<YxWrapItemData>> mDic)
    {
        SetTabsState(type);

        SetPageNumber(page, mDic.Count);

        if (mDic.ContainsKey(page))
        {
            SetPageData(type, mDic[page]);
        }
        else
        {
            SetPageData(type, new List<YxWrapItemData>());
        }

    }

    /// <summary>
    /// Handles the add panel: close, confirm, the duration arrows, the currency choice and the bag
    /// category buttons.
    /// </summary>
    public void OnAddPanelBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == btnCloseAddPanel)
        {
            panelAddItem.SetActive(false);
            SetShadow(1);

            // A pet is picked with no bag open (OnBagUI(btnAddPets) closed it).
            if (UIParent.GetUI<BagUI>() != null)
            {
                // Puts the bag back on FullScreenLayer with its buttons restored and then closes
                // it, reversing the setup done by OnBagUI.
                LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "FullScreenLayer");
                UIParent.GetUI<BagUI>().HideBtnRecycle(false);
                UIParent.GetUI<BagUI>().HideBtnShop(false);
                UIParent.GetUI<BagUI>().OnClickClose(null);
            }
        }

        else if (obj == btnConfirmAddItem)
        {
            // Copies the panel inputs into mSoldItem first. Nothing is sent when neither an item
            // nor a pet has been chosen.
            SetSoldTradeData();
            if (mSoldItem.item != null || mSoldItem.petData != null)
            {
                // The fee comes from the entry at mFeeIdx. For example, with feeCount 5 and a
                // balance of 3 gold, the note is shown and nothing is sent.
                TradeFeeData data = tradeLogic.GetFeeData(mFeeIdx);
                if (data.feeType == (int)ResourceTypeEnums.COIN)
                {
                    int count = data.feeCount; ;
                    if (UserMgr.i.MyUserData.moneyData.Gold < count)
                    {
                        NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD);
                        return;
                    }
                }
                else if (data.feeType == (int)ResourceTypeEnums.BONE)
                {
                    var count = data.feeCount;
                    if (UserMgr.i.MyUserData.moneyData.Bone < count)
                    {
                        NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE);
                        return;
                    }
                }

                // The parsed price must be at least 2, so an entry such as 1 is refused with an
                // alert.
                if (mSoldItem.price < 2)
                {
                    TipMgr.i.Alert(LocalLang.SALE_PRICE_MUST_MORE_THAN_2);
                    return;
                }

                if (mSoldItem.petData != null)
                {
                    PetDressMgr.i.HandleDressEvent(PetAICtrl.i.GetBind(mSoldItem.petData.PetKey).gameObject, 
                        mSoldItem.petData.cloths, BagMgr.i.DressCallBack);
                }

                // SendAddItemMsg removes the goods from local state as the request goes out. The
                // confirm collider stays off until ResetAddItemPanel turns it on again, which
                // blocks a second submit.
                SendAddItemMsg(mSoldItem);

                tradeLogic.SetAddedDataId(mSoldItem.id);
                btnConfirmAddItem.GetComponent<BoxCollider>().enabled = false;
                // Reuses the close branch to hide the panel and restore the bag.
                OnAddPanelBtnClick(btnCloseAddPanel);
            }
        }

        else if (obj == btnLeftTime)
        {
            
            // Steps the duration down. From 3 or higher it drops by one. From 2 it goes to 0 if
            // IfCanUseCoin is true, otherwise to 1. At 0 or 1 nothing changes. So 4 goes to 3,
            // then to 2, then to 0 or 1.
            int curValue = mFeeIdx;
            if (curValue > 1)
            {
                if (curValue > 2)
                {
                    curValue--;
                }
                else if (curValue == 2)
                {
                    if (tradeLogic.IfCanUseCoin())
                    {
                        curValue = 0;
                    }
                    else
                    {
                        curValue = 1;
                    }
                }
                mFeeIdx = curValue;

                TradeFeeData data = tradeLogic.GetFeeData(mFeeIdx);
                lblTime.text = string.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, data.time);
                // The fee suffix follows the entry's feeType, coin or bone.
                lblFee.text = data.feeCount + (data.feeType == (int)ResourceTypeEnums.COIN ? LocalLang.TRADE.TRADE_FEE_COIN : LocalLang.TRADE.TRADE_FEE_BONE);
            }
        }

        else if (obj == btnRightTime)
        {
            // Steps the duration up to GetFeeDataMaxIdx. From 0 or 1 it jumps to 2, and higher
            // values go up by one. With a max index of 4, the sequence is 1, 2, 3, 4, and it then
            // stays at 4.
            int curValue = this.mFeeIdx;
            if (curValue < tradeLogic.GetFeeDataMaxIdx())
            {
                if (curValue < 2)
                {
                    curValue = 2;
                }
                else
                {
                    curValue++;
                }
                this.mFeeIdx = curValue;

                TradeFeeData data = tradeLogic.GetFeeData(this.mFeeIdx);
                lblTime.text = string.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, data.time);
                lblFee.text = data.feeCount + (data.feeType == (int)ResourceTypeEnums.COIN ? LocalLang.TRADE.TRADE_FEE_COIN : LocalLang.TRADE.TRADE_FEE_BONE);
            }
        }

        else if (obj == btnChooseBone || obj == btnChooseCoin)
        {
            SetPriceType(obj);
        }

        else if (obj == btnAddFood || obj == btnAddDress || obj == btnAddPaint || obj == btnAddStreetPaint || obj == btnAddPets || obj == btnAddYardPaint)
        {
            // Every category button goes through OnBagUI, which opens the matching bag view or the
            // pet list.
            OnBagUI(obj);
        }
    }

    /// <summary>
    /// The typed password is not checked here. SendAddItemMsg and SendBuyItemMsg copy inputPwdInput
    /// into dto.pwd. For FROM_SALE this repeats the confirm button's send sequence on mSoldItem.
    /// </summary>
    private void InputCorrectPwd()
    {
        if (from == FROM_SALE)
        {
            if (mSoldItem.petData != null)
            {
                PetDressMgr.i.HandleDressEvent(PetAICtrl.i.GetBind(mSoldItem.petData.PetKey).gameObject, 
                    mSoldItem.petData.cloths, BagMgr.i.DressCallBack);
            }
            SendAddItemMsg(mSoldItem);

            tradeLogic.SetAddedDataId(mSoldItem.id);
            btnConfirmAddItem.GetComponent<BoxCollider>().enabled = false;
            OnAddPanelBtnClick(btnCloseAddPanel);
        }
        else
        {
            GetLogic<TradeLogic>().BuyItem(tradeData);
        }

        GameTool.SetActive(false, inputPwdPanel);
    }

    /// <summary>
    /// Restores the add panel defaults: coin pricing, the default price, no icon, the default
    /// description, fee entry 0 or 1 depending on IfCanUseCoin, an empty mSoldItem, and the confirm
    /// collider enabled again.
    /// </summary>
    private void ResetAddItemPanel()
    {
        priceType = (int)ResourceTypeEnums.COIN;
        lblPriceType.text = LocalLang.GOLD;
        textTime.text = LocalLang.TRADE.TRADE_TIME;
        textPrice.text = LocalLang.TRADE.TRADE_PRICE;
        textFee.text = LocalLang.TRADE.TRADE_FEE;
        lblItemName.text = string.Empty;

        DebugTool.LogError("ResetAddItemPanel : " + UserMgr.i.MyUserData.LastTradeDateTime);
        if (tradeLogic.IfCanUseCoin())
        {
            mFeeIdx = 0;
        }
        else
        {
            mFeeIdx = 1;
        }
        TradeFeeData data = tradeLogic.GetFeeData(mFeeIdx);
        lblTime.text = string.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, data.time);
        lblFee.text = data.feeCount + (data.feeType == (int)ResourceTypeEnums.COIN ? LocalLang.TRADE.TRADE_FEE_COIN : LocalLang.TRADE.TRADE_FEE_BONE);

        priceInput.value = DFT_PRICE;

        texAddedItem.mainTexture = null;
        itemDesInput.value = LocalLang.TRADE.TRADE_DES;
        myPetsList.SetActive(false);

        objFlagCoin.SetActive(true);
        objFlagBone.SetActive(false);

        mSoldItem = new TradeData();
        btnConfirmAddItem.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Turns both currency flags off and then turns on the one chosen. Any other object leaves both
    /// flags off and priceType unchanged.
    /// </summary>
    private void SetPriceType(GameObject obj)
    {
        objFlagBone.SetActive(false);
        objFlagCoin.SetActive(false);

        if (obj == btnChooseBone)
        {
            priceType = (int)ResourceTypeEnums.BONE;
            objFlagBone.SetActive(true);
            lblPriceType.text = LocalLang.BONE;
        }
        else if (obj == btnChooseCoin)
        {
            priceType = (int)ResourceTypeEnums.COIN;
            objFlagCoin.SetActive(true);
            lblPriceType.text = LocalLang.GOLD;
        }
    }

    /// <summary>
    /// Puts the chosen pet or item into mSoldItem and shows its icon and name. For an item, the
    /// description field is overwritten with the item's own description. Data with neither a pet
    /// nor an item leaves mSoldItem as it was.
    /// </summary>
    public void SetSoldItem(TradeData data)
    {
        if (data.petData != null)
        {
            this.mSoldItem = data;
            texAddedItem.mainTexture = UnityTools.GetResources<Texture>("icon/" + GameTool.GetPetIconSpriteName(data.petData.m_PetType), true);
            lblItemName.text = data.petData.m_NickName;

        }
        if (data.item != null)
        {
            mSoldItem = data;
            texAddedItem.mainTexture = UnityTools.GetResources<Texture>("icon/" + data.item.sId, true);
            ItemDescription desc = ItemMgr.i.GetItemDes(data.item.sId);
            if (lblItemName != null)
            {
                lblItemName.text = desc.name;
            }
            itemDesInput.value = desc.des;
        }
    }

    /// <summary>
    /// type becomes ITEMS or PETS, and PETS wins when both are set. timeLimit stores the fee
    /// entry's id, not its index in the table.
    /// </summary>
    private void SetSoldTradeData()
    {
        if (mSoldItem.item != null)
        {
            mSoldItem.type = (int)TradeType.ITEMS;
        }
        if (mSoldItem.petData != null)
        {
            mSoldItem.type = (int)TradeType.PETS;
        }
        mSoldItem.userData = UserMgr.i.MyUserData;
        mSoldItem.price = CommonUtils.ParseInt(priceInput.value);
        mSoldItem.priceType = priceType;
        mSoldItem.itemDes = itemDesInput.value;
        mSoldItem.timeLimit = tradeLogic.GetFeeData(mFeeIdx).id;
    }

    /// <summary>
    /// Closes any open bag first. The item buttons reopen the bag on MiddleLayer with its recycle
    /// and shop buttons hidden and hide the pet list. The pet button fills the pet list from the
    /// player's visible pets instead.
    /// </summary>
    private void OnBagUI(GameObject obj)
    {
        if (UIParent.GetUI<BagUI>() != null)
        {
            UIParent.GetUI<BagUI>().gameObject.SetActive(false);
            UIParent.GetUI<BagUI>().OnClickClose(null);
        }
        if (obj != btnAddPets)
        {
            if (obj == btnAddFood)
            {
                BagUI.OpenUI(BagUITypeDef.FEED);
            }
            else if (obj == btnAddDress)
            {
                BagUI.OpenUI(BagUITypeDef.DRESS);
            }
            else if (obj == btnAddPaint)
            {
                BagUI.OpenUI(BagUITypeDef.PAINT);
            }
            else if (obj == btnAddStreetPaint)
            {
                BagUI.OpenUI(BagUITypeDef.PAINT_HOUSE);
                // Street paint reuses the house paint view and then refreshes it for the street
                // location.
                BagUI.FreshUI(Location.Street);
            }
            else if (obj == btnAddYardPaint)
            {
                BagUI.OpenUI(BagUITypeDef.PAINT_YARD);
            }

            LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "MiddleLayer");
            UIParent.GetUI<BagUI>().HideBtnRecycle(true);
            UIParent.GetUI<BagUI>().HideBtnShop(true);
            UIParent.GetUI<BagUI>().isSaleState = true;
            myPetsList.SetActive(false);
        }
        else
        {
            List<YxWrapItemData> showList = new List<YxWrapItemData>();
            List<PetData> list = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
            // With 0 or 1 visible pets the list stays empty; with two pets it gets two entries.
            if (list.Count > 1)
            {
                //only one pet,no need to be traded
                for (int i = 0; i < list.Count; i++)
                {
                    TradeData tempData = new TradeData();
                    tempData.petData = list[i];

                    showList.Add(tempData);
                }
            }

            myPetsWrapContent.ItemList = showList;
            myPetsList.SetActive(true);
        }

        SetBagBtnSprite(obj);

    }

    /// <summary>
    /// Sets all five category sprites to off and the matching one to on, then MakePixelPerfect
    /// resizes each to its sprite. A null obj leaves all of them off, and btnAddYardPaint's sprite
    /// is not changed here.
    /// </summary>
    private void SetBagBtnSprite(GameObject obj)
    {
        btnAddFood.GetComponent<UISprite>().spriteName = "bagui_food_bg_off";
        btnAddDress.GetComponent<UISprite>().spriteName = "bagui_dress_bg_off";
        btnAddPaint.GetComponent<UISprite>().spriteName = "bagui_paint_bg_off";
        btnAddStreetPaint.GetComponent<UISprite>().spriteName = "bagui_street_paint_bg_off";
        btnAddPets.GetComponent<UISprite>().spriteName = "bagui_pet_bg_off";
        if (obj == btnAddFood)
        {
            btnAddFood.GetComponent<UISprite>().spriteName = "bagui_food_bg_on";
        }
        else if (obj == btnAddDress)
        {
            btnAddDress.GetComponent<UISprite>().spriteName = "bagui_dress_bg_on";
        }
        else if (obj == btnAddPaint)
        {
            btnAddPaint.GetComponent<UISprite>().spriteName = "bagui_paint_bg_on";
        }
        else if (obj == btnAddStreetPaint)
        {
            btnAddStreetPaint.GetComponent<UISprite>().spriteName = "bagui_street_paint_bg_on";
        }
        else if (obj == btnAddPets)
        {
            btnAddPets.GetComponent<UISprite>().spriteName = "bagui_pet_bg_on";
        }
        btnAddFood.GetComponent<UISprite>().MakePixelPerfect();
        btnAddDress.GetComponent<UISprite>().MakePixelPerfect();
        btnAddPaint.GetComponent<UISprite>().MakePixelPerfect();
        btnAddStreetPaint.GetComponent<UISprite>().MakePixelPerfect();
        btnAddPets.GetComponent<UISprite>().MakePixelPerfect();
    }

    /// <summary>
    /// Opens the own-listing choice panel at shadow depth 3.
    /// </summary>
    public void ShowChoicePanel()
    {
        chooseTypePanel.SetActive(true);
        SetShadow(3);
    }

    /// <summary>
    /// Refuses when the player already has the maximum number of listings, for example 5 of 5,
    /// unless igNore is true. Otherwise it resets the panel, opens the bag on the food category and
    /// shows the panel at shadow depth 4.
    /// </summary>
    public void OpenAddItemPanel(bool igNore = false)
    {
        if (!igNore && tradeLogic.GetMyCurrentItemNum() >= tradeLogic.GetMyMaxItemNum())
        {
            //出现提醒找到达到上限哦
            NoticeUI.INote(LocalLang.TRADE.TRADE_ARRIVE_MAX_ITEM_NUM);
            return;
        }

        ResetAddItemPanel();
        OnBagUI(btnAddFood);
        panelAddItem.SetActive(true);
        SetShadow(4);

    }

    /// <summary>
    /// Stamps the buyer as the current user before sending.
    /// </summary>
    public void BuyItem(TradeData data)
    {
        data.userData = UserMgr.i.MyUserData;
        SendBuyItemMsg(data);
    }

    public void DoRefresh(TradeType type)
    {
        SendGetNewDataMsg(type);
    }
    /// <summary>
    /// Sends the largest listing id TradeLogic holds for the type. The type is carried in
    /// uiCallbackParam so that TradeUICallBack knows which tab to redraw.
    /// </summary>
    public void SendGetNewDataMsg(TradeType type)
    {
        DebugTool.Log("发送请求新数据消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.id = tradeLogic.GetTradeMaxId(type);
        dto.tradeType = (int)type;
        dto.uiCallback = TradeUICallBack;
        dto.uiCallbackParam = (int)type;
        GetLogic<TradeLogic>().SendGetNewDataMsg(dto);
    }

    /// <summary>
    /// Sends the smallest listing id TradeLogic holds for the type. No uiCallbackParam is set here.
    /// </summary>
    public void SendGetPastDataMsg(TradeType type)
    {
        DebugTool.Log("发送请求旧数据消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.id = tradeLogic.GetTradeMinId(type);
        dto.tradeType = (int)type;
        dto.uiCallback = TradeUICallBack;
        GetLogic<TradeLogic>().SendGetPastDataMsg(dto);
    }

    /// <summary>
    /// Removes the goods from local state before the request is sent. An additive stack of more
    /// than one loses a single unit, any other item is deleted from the bag, and a pet is removed
    /// from user data, the pet manager and the scene.
    /// </summary>
    public void SendAddItemMsg(TradeData tradeData)
    {
        DebugTool.Log("发送上架消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.timeLimit = tradeData.timeLimit;
        dto.id = tradeData.id;
        if (tradeData.item != null && tradeData.petData == null)
        {
            dto.tradeType = (int)TradeType.ITEMS;
            dto.itemId = tradeData.item.sId;
            dto.itemIdx = tradeData.item.idx.ToString();

            if (tradeData.item.IsAdditive && tradeData.item.num > 1)
            {
                tradeData.item.num--;
            }
            else
            {
                BagMgr.i.DeleteItem(tradeData.item);
            }
        }
        else if (tradeData.item == null && tradeData.petData != null)
        {
            dto.tradeType = (int)TradeType.PETS;
            dto.petId = tradeData.petData.m_PetId;
            UserMgr.i.MyUserData.RemovePetData(tradeData.petData);
            PetDataMgr.i.RemovePetData(tradeData.petData);
            NNPetAI pet = PetAICtrl.i.GetBind(tradeData.petData.PetKey);
            if (pet != null)
            {
                PetAICtrl.i.ReleaseBind(tradeData.petData.PetKey);
                GameObject.Destroy(pet.gameObject);
            }

            // If the removed pet was the selected one, the selection moves to the first other
            // visible pet that has a bound AI. If there is no such pet, the selection is left as
            // it was.
            if (GlobalParameters.CurSelectedMyPetData.m_PetId == tradeData.petData.m_PetId)
            {
                List<PetData> list = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
                if (list.Count >= 1)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].m_PetId != tradeData.petData.m_PetId)
                        {
                            NNPetAI other = PetAICtrl.i.GetBind(list[i].PetKey);
                            if (other != null)
                            {
                                UserMgr.i.MyUserData.CurSelPetData = other.mPetData;
                                PetAICtrl.i.CurrPetAI = other;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // The description is sent Base64-encoded. uiCallbackParam carries the trade type so the
        // reply switches to the right tab. A TradeData with neither an item nor a pet, or with
        // both, gets no tradeType here.
        dto.des = CommonUtils.Base64Encode(tradeData.itemDes);
        dto.moneyType = tradeData.priceType;
        dto.price = tradeData.price;
        dto.userId = tradeData.userData.userId;

        dto.uiCallback = TradeUICallBack;
        dto.uiCallbackParam = dto.tradeType;
        // The password always comes from the password panel's field, whichever path led here.
        dto.pwd = inputPwdInput.value;
        GetLogic<TradeLogic>().SendAddItemMsg(dto);
    }

    /// <summary>
    /// Only the buyer id, the listing id and the password are sent.
    /// </summary>
    public void SendBuyItemMsg(TradeData tradeData)
    {
        DebugTool.Log("发送购买消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.userId = tradeData.userData.userId;
        dto.id = tradeData.id;
        dto.uiCallback = TradeUICallBack;
        dto.pwd = inputPwdInput.value;
        GetLogic<TradeLogic>().SendBuyItemMsg(dto);
    }

    /// <summary>
    /// Only the owner id and the listing id are sent. The reply is handled by TradeUICallBack.
    /// </summary>
    public void SendRemoveItemMsg(TradeData tradeData)
    {
        DebugTool.Log("发送下架消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.userId = tradeData.userData.userId;
        dto.id = tradeData.id;
        dto.uiCallback = TradeUICallBack;
        GetLogic<TradeLogic>().SendRemoveItemMsg(dto);
    }

    /// <summary>
    /// needFresh is stored before sending, so the most recent call decides whether the reply
    /// switches to the own-listings tab.
    /// </summary>
    public void SendGetMyDataMsg(TradeData tradeData,bool needFresh)
    {
        DebugTool.Log("发送获取我的交易数据消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.userId = tradeData.userData.userId;
        dto.tradeType = tradeData.type;
        dto.uiCallback = TradeUICallBack;
        this.needFresh = needFresh;
        GetLogic<TradeLogic>().SendGetMyDataMsg(dto);
    }

    //ui responce to the msg form dto
    public void TradeUICallBack(BaseDto dto)
    {
        TradeDto rdto = dto.ParseDto<TradeDto>();
        switch (dto.cmd)
        {
            case "3"://增加交易数据
                if (rdto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_SUCC_ADD_ITEM);
                    TradeType type = (TradeType)(int)dto.uiCallbackParam;
                    if (type == TradeType.ITEMS)
                    {
                        OnTab(tabItems,false);
                    }
                    else if (type == TradeType.PETS)
                    {
                        OnTab(tabPets,false);
                    }
                    // The tab was redrawn with sendMsg false, so this explicit call is the single
                    // request that fetches the new listing.
                    SendGetNewDataMsg(type);
                }
                break;

            case "1"://获取最新交易数据
                if (dto.IsSuccess)
                {
                    TradeType type = (TradeType)(int)dto.uiCallbackParam;
                    if (type == TradeType.ITEMS)
                    {
                        OnTab(tabItems,false);
                    }
                    else if (type == TradeType.PETS)
                    {
                        OnTab(tabPets,false);
                    }
                }
                break;

            case "6"://获取我的交易数据
                if (dto.IsSuccess)
                {
                    if (this.needFresh)
                    {
                        OnTab(tabMyItems,false);
                    }
                }
                break;

            case "5":
                if (dto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_SUCC_OFF_ITEM);
                    // bag_data and pets_data are each optional. A returned pet is added to both
                    // user data and the pet manager and then spawned in the sitting room.
                    if (dto.resposeJSON.RecdHasKey("bag_data"))
                    {
                        Hashtable htb = dto.resposeJSON.GetRecd<Hashtable>("bag_data");
                        BagItem item = BagMgr.i.ParseBagItem(htb, UserMgr.i.strMyUserId);
                        BagMgr.i.AddItem(item);
                    }
                    if (dto.resposeJSON.RecdHasKey("pets_data"))
                    {
                        Hashtable htb = dto.resposeJSON.GetRecd<Hashtable>("pets_data");
                        PetData petData = PetDataMgr.i.ParsePetData(htb, false);
                        UserMgr.i.MyUserData.AddPetData(petData);
                        PetDataMgr.i.AddPetData(petData);
                        PetAICtrl.i.GenPetAtMySittingRoom(petData);
                    }
                    tradeLogic.FreshCurrentPage();
                }
                break;

            case "4":

                if (dto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_SUCC_BUY_ITEM);
                    if (dto.resposeJSON.RecdHasKey("bag_data"))
                    {
                        Hashtable htb = dto.resposeJSON.GetRecd<Hashtable>("bag_data");
                        BagItem item = BagMgr.i.ParseBagItem(htb, UserMgr.i.strMyUserId);
                        BagMgr.i.AddItem(item);
                    }
                    if (dto.resposeJSON.RecdHasKey("pets_data"))
                    {
                        Hashtable htb = dto.resposeJSON.GetRecd<Hashtable>("pets_data");
                        PetData petData = PetDataMgr.i.ParsePetData(htb, false);
                        UserMgr.i.MyUserData.AddPetData(petData);
                        PetDataMgr.i.AddPetData(petData);
                        DebugTool.LogError("pet user id ", petData.m_UserId);
                        DebugTool.LogError("my user id ", UserMgr.i.MyUserData.strUserId);
                        PetAICtrl.i.GenPetAtMySittingRoom(petData);
                    }
                    tradeLogic.FreshCurrentPage();
                }
                break;
            default: break;
        }
    }

    public void OnClickCloseInputPwd()
    {
        GameTool.SetActive(false, inputPwdPanel);
    }

    public void OnClickCloseSetPwd()
    {
        GameTool.SetActive(false, setPwdPanel);
    }

    public void OnClickCloseChgPwd()
    {
        GameTool.SetActive(false, chgPwdPanel);
    }

    public void OnClickCloseFogotPwd()
    {
        GameTool.SetActive(false, fogotPwdPanel);
    }

    public void OnClickInputPwdBtnOK()
    {
        InputCorrectPwd();
    }

    /// <summary>
    /// Empty input raises an alert and stops. A failed ValidPsw simply returns.
    /// </summary>
    public void OnClickSetPwdBtnOK()
    {
        if (CommonUtils.IsEmpty(setPwdInput.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_PSW);
            return;
        }
        if (!GameTool.ValidPsw(setPwdInput))
        {
            return;
        }
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.pwd = setPwdInput.value;
        dto.uiCallback = SetPwdCallback;
        GetLogic<UserLogic>().SendSetTradePwd(dto);

        // The local tradePwd holds the MD5 of the new password and is set as soon as the request
        // is sent.
        UserMgr.i.MyUserData.tradePwd = CommonUtils.Md5(dto.pwd);
    }

    private void SetPwdCallback(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            GameTool.SetActive(false, setPwdPanel);
            TipMgr.i.Alert(LocalLang.SET_SUCCESS);
        }
        else
        {
            TipMgr.i.Alert(LocalLang.SET_FAILED);
        }
    }

    public void OnClickChgPwdBtnOK()
    {
        if (CommonUtils.IsEmpty(chgPwdOldInput.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_OLD_PWD);
            return;
        }
        // The old password is checked locally before anything is sent. The order of the checks
        // decides which alert appears first.
        if (!UserMgr.i.MyUserData.IsCorrectTradePwd(chgPwdOldInput.value))
        {
            TipMgr.i.Alert(LocalLang.OLD_PWD_ERROR);
            return;
        }
        if (CommonUtils.IsEmpty(chgPwdNewInput.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_NEW_PWD);
            return;
        }
        if (!GameTool.ValidPsw(chgPwdNewInput))
        {
            return;
        }
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.oldPwd = chgPwdOldInput.value;
        dto.pwd = chgPwdNewInput.value;
        dto.uiCallback = ChgPwdCallback;
        GetLogic<UserLogic>().SendChgTradePwd(dto);

        UserMgr.i.MyUserData.tradePwd = CommonUtils.Md5(dto.pwd);
    }

    private void ChgPwdCallback(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            GameTool.SetActive(false, chgPwdPanel);
            TipMgr.i.Alert(LocalLang.MODIFY_SUCC);
        }
        else
        {
            TipMgr.i.Alert(LocalLang.SET_FAILED);
        }
    }

    public void OnClickFogotPwdBtnOK()
    {
        if (CommonUtils.IsEmpty(fogotPwdInput.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_NEW_PWD);
            return;
        }
        if (!GameTool.ValidPsw(fogotPwdInput))
        {
            return;
        }

        // Checked after validation, so rejected input does not set isFinding. FindCallback clears
        // it on both success and failure.
        if (this.isFinding)
        {
            return;
        }

        this.isFinding = true;
        FindPwdDto dto = GameTool.GetDto<FindPwdDto>();
        dto.pwd = fogotPwdInput.value;
        dto.uiCallback = FindCallback;
        GetLogic<UserLogic>().SendFindTradePwd(dto);
    }

    private void FindCallback(BaseDto dto)
    {
        this.isFinding = false;
        if (dto.IsSuccess)
        {
            GameTool.SetActive(false, fogotPwdPanel);
            TipMgr.i.Alert(LocalLang.FIND_SUCCESS_HINT);
        }
        else
        {
            TipMgr.i.Alert(LocalLang.SEND_MAIL_FAIL);
        }
    }

    /// <summary>
    /// Hides the input and change panels before showing the forgotten-password panel.
    /// </summary>
    public void OnClickInputPwdBtnFogotPwd()
    {
        GameTool.SetActive(false, inputPwdPanel, chgPwdPanel);
        GameTool.SetActive(true, fogotPwdPanel);
    }

    public void OnClickInputPwdBtnChgPwd()
    {
        GameTool.SetActive(false, inputPwdPanel);
        GameTool.SetActive(true, chgPwdPanel);
    }

}
