/*
 * Ranking screen: PhbUI owns tabs, column titles and a YxUIWrapContent of PhbItem rows, and each
 * row shows one PhbData. FreshTab sets curType, updates the fourth column title, clears the list
 * and asks PhbLogic for data with FreshUI as the callback. FreshUI ignores replies for any other
 * type and fills the list from the record in PhbMgr.i. Clicking a row toggles its button strip,
 * and opening one first closes the others through PhbUI.i.HideBtns. The static i is set in Awake
 * and cleared in GC, which also removes the UI.
 */
using System.Collections.Generic;

using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;

public class PhbItem : YxWrapItemAttr
{
    public UILabel[] labs;
    public GameObject btns;

    private PhbData phbData;

    public UISprite bg;

    /// <summary>
    /// Labels are filled by position from GetValues(), which must return at least labs.Length
    /// values. The background alternates by realIdx: even rows use "31" and odd rows use "32".
    /// </summary>
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        FreshLanguage();

        phbData = data as PhbData;
        for (int i = 0; i < labs.Length; i ++ )
        {
            labs[i].text = phbData.GetValues()[i];
        }
        bg.spriteName = realIdx % 2 == 0 ? "31" : "32";

        // Every rebind closes the button strip, so a reused row never keeps another entry's open
        // buttons.
        GameTool.SetActive(false,btns);
        
        GameTool.SetActive(btnVisit,UserMgr.i.ShowVisitBtn(phbData.userId));
        
        GameTool.SetBtnText(btnVisit,LocalLang.StreetUI.VISIT);
        GameTool.SetBtnText(btnGift,LocalLang.SEND_GIFT);
    }

    public void OnClickItem()
    {
        // The player's own row never opens buttons.
        if (phbData.userId == UserMgr.i.MyUserId)
        {
            return;
        }
        // Opening a row first closes the strip on every active row. Closing a row only toggles its
        // own strip.
        if (!GameTool.IsActive(btns))
        {
            PhbUI.i.HideBtns();
        }
        GameTool.SetActive(!GameTool.IsActive(btns),btns);
    }

    public GameObject btnVisit;
    public GameObject btnGift;
    public void OnClickVisit()
    {        
        if(UserMgr.i.CanVisitAndHint(phbData.userId))
        {
            UserMgr.i.VisitByUserId(phbData.userId);
            PhbUI.i.OnClose();
        }
    }

    public void OnClickSendGift()
    {
        PhbUI.i.OnClose();
        // Closes the ranking, then builds a UserData from the row's name, id, level and platId for
        // GiftUI.
        UserData user=new UserData();
        user.m_NickName = phbData.nickName;
        user.userId = phbData.userId;
        user.m_nLv = phbData.level;
        user.nPlate = phbData.platId;
        GiftUI.Open(GiftType.HOME, user);
    }

    public void HideBtns()
    {
        GameTool.SetActive(false,btns);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(labs);
        GameTool.SetBtnFont(btnVisit,btnGift);
    }
}

public class PhbUI : YxBaseUI 
{
    public GameObject[] btnTabs;
    public UILabel[] titles;

    int curType;
    string[] fourTitles;
    public YxUIWrapContent wrapContent;

    private static PhbUI _i;

    public static PhbUI i
    {
        get
        {
            return _i;
        }
    }

    public static void OpenUI()
    {
        // An existing instance is run through GC (which clears _i and removes it) before a new one
        // is added.
        if (UIParent.GetUI<PhbUI>() != null)
        {
            UIParent.GetUI<PhbUI>().GC();
        }
        UIParent.AddUIToLayer<PhbUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        FreshLanguage();
        
        titles[0].text = LocalLang.ShowTime.MLXC_RANK;
        titles[1].text = LocalLang.ShowTime.MLXC_PLATE;
        titles[2].text = LocalLang.NICK_NAME;
        
        // FreshTitles reads this array at curType - 1: type 1 gives "LV", type 2 gives GOLD.
        fourTitles = new string[] { "LV", LocalLang.GOLD, LocalLang.POPULARITY, LocalLang.CARE, LocalLang.BEAUTY_CUP };
        GameTool.SetBtnText(btnTabs[0],fourTitles[0]);
    }

    public UIPanel panel;

    void RequestMore()
    {
        // Paging asks with isMust true, while a tab change asks with false.
        RequestDatas(true);
    }

    void RequestDatas(bool isMust = false)
    {
        PhbDto dto = GameTool.GetDto<PhbDto>();
        dto.type = curType;
        dto.isMust = isMust;
        dto.uiCallback = FreshUI;
        GetLogic<PhbLogic>().GetDatas(dto);
    }

    public UILabel myBank;

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        
        GameTool.SetUILabelFont(myBank);
        GameTool.SetUILabelFont(titles);
        GameTool.SetBtnFont(btnTabs);
    }

    public void FreshTab(object param)
    {
        if (param == null)
            return;

        TabParam tabParam = param as TabParam;
        // The tab's string parameter is parsed into the ranking type that requests and replies are
        // matched on.
        curType = CommonUtils.ParseInt(tabParam.tabParam);

        FreshTitles(curType);

        InitItems();
        RequestDatas(false);
        
    }

    void FreshTitles(int curType)
    {
        // Types up to fourTitles.Length (5) set the fourth title; for example, curType 3 gives
        // POPULARITY. Larger types leave the title unchanged.
        if (curType <= fourTitles.Length)
        {
            titles[3].text = fourTitles[curType - 1];
        }
    }

    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            PhbDto d = dto as PhbDto;
            // A reply for a tab that is no longer selected is dropped, so a late response cannot
            // replace the current list.
            if (d.type != curType)
                return;

            PhbRecord record = PhbMgr.i.GetRecord(curType);
            //刷新等级排行用户信息
            List<YxWrapItemData> listData = new List<YxWrapItemData>();
            for (int i = 0; i < record.datas.Count; i++)
            {
                PhbData data = record.datas[i];
                listData.Add(data);
            }
            wrapContent.ItemListLast = listData;

            // A positive rank is formatted into MY_RANK. A rank of 0 or below shows
            // MY_RANK_AFTER_100 instead.
            if (record.myRank > 0)
            {
                myBank.text = string.Format(LocalLang.MY_RANK, record.myRank.ToString());
            }
            else
            {
                myBank.text = LocalLang.MY_RANK_AFTER_100;
            }
        }
    }

    public void InitItems()
    {
        // Clears the data, hides every pooled row, and sets the panel position and clip offset to
        // zero before the new tab's data arrives. myBank stays empty until FreshUI fills it.
        wrapContent.ItemList = new List<YxWrapItemData>();
        for (int i = 0; i < wrapContent.mChildren.Count; i++)
        {
            YxWrapItemAttr child = wrapContent.mChildren[i];
            GameTool.SetActive(false, child.gameObject);
        }
        panel.transform.localPosition = Vector3.zero;
        panel.clipOffset = Vector2.zero;
        myBank.text = string.Empty;
    }

    public void HideBtns()
    {
        for (int i = 0; i < wrapContent.mChildren.Count; i++)
        {
            YxWrapItemAttr child = wrapContent.mChildren[i];
            // Only active rows are asked, and each one must carry a PhbItem component.
            if (GameTool.IsActive(child.gameObject))
            {
                child.GetComponent<PhbItem>().HideBtns();
            }
        }
    }

	void Update () {}

    public void OnClose()
    {
        GC();
    }

    public override void GC()
    {
        base.GC();
        // After this, PhbUI.i returns null until a new instance runs Awake.
        _i = null;
        UIParent.RemoveUI<PhbUI>();
    }
}
