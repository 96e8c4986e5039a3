using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;

/// <summary>
/// A player of the friends list: a friend or a player nearby.
/// </summary>
public class FrdItemData : YxWrapItemData
{
    public UserData user;
}

/// <summary>
/// A row of the friends list: the player's nick name and level, and a button that visits them.
/// </summary>
public class FrdItem : YxWrapItemAttr
{
    public UILabel lbName;
    public UILabel lbLv;
    public GameObject btnVisit;

    private UserData user;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        user = ((FrdItemData)data).user;
        FreshLanguage();
        lbName.text = user.m_NickName;
        lbLv.text = "LV" + user.m_nLv;
        GameTool.SetBtnText(btnVisit, LocalLang.StreetUI.VISIT);
        GameTool.SetActive(btnVisit, UserMgr.i.ShowVisitBtn(user.userId));
    }

    public void OnClickVisit()
    {
        if (UserMgr.i.CanVisitAndHint(user.userId))
        {
            UserMgr.i.VisitByUserId(user.userId);
            FrdListUI.i.OnClickClose();
        }
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbName, lbLv);
        GameTool.SetBtnFont(btnVisit);
    }
}

/// <summary>
/// The friends list: its tabs (YxTabButton, their value the FrdDto cmd of their list) show the
/// friends (cmd "1", kept by FrdMgr) or the players near the last location (cmd "6"); a row
/// visits its player. From the street its other tabs and its close button are hidden.
/// </summary>
public class FrdListUI : YxBaseUI
{
    public GameObject[] mBtnTab;
    public GameObject m_BtnCloseList;
    public UILabel lbTitle;
    public YxUIWrapContent frdWrap;

    /// <summary>
    /// The cmd of the list shown.
    /// </summary>
    private string curTab = "1";

    /// <summary>
    /// The open list; reading it opens the list when it is not open.
    /// </summary>
    public static FrdListUI i
    {
        get
        {
            FrdListUI ui = UIParent.GetUI<FrdListUI>();
            if (ui == null)
            {
                ui = UIParent.AddUIToLayer<FrdListUI>(UILayerDef.MiddleLayer);
            }
            return ui;
        }
    }

    void Start()
    {
        FreshLanguage();
        lbTitle.text = LocalLang.FRD_LIST;
        GameTool.SetBtnText(mBtnTab[0], LocalLang.FRD_LIST);
        GameTool.SetBtnText(mBtnTab[1], LocalLang.FRD_NEAR);
        FreshFrdList();
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(lbTitle);
        GameTool.SetBtnFont(mBtnTab[0], mBtnTab[1]);
    }

    public void FreshTab(object param)
    {
        curTab = ((TabParam)param).tabParam;
        if (curTab == "6")
        {
            frdWrap.ItemList = null;
            FrdMgr.i.LoadNearData(FreshUI);
        }
        else
        {
            FreshFrdList();
        }
    }

    /// <summary>
    /// The friends' rows, on the friends' tab; FrdMgr calls it when the friend list comes.
    /// </summary>
    public void FreshFrdList()
    {
        if (curTab == "1")
        {
            ShowUsers(FrdMgr.i.GetFrdList());
        }
    }

    /// <summary>
    /// The players nearby (frd cmd "6"'s near_list), on their tab.
    /// </summary>
    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsSuccess && curTab == "6")
        {
            ShowUsers(UserMgr.i.ParseUsers(dto.GetRecd<ArrayList>("near_list")));
        }
    }

    private void ShowUsers(List<UserData> users)
    {
        List<YxWrapItemData> rows = new List<YxWrapItemData>();
        foreach (UserData user in users)
        {
            rows.Add(new FrdItemData { user = user, userId = user.userId });
        }
        frdWrap.ItemList = rows;
    }

    public void OnClickClose()
    {
        FrdMgr.i.SaveFrdToFile();
        UIParent.RemoveUI<FrdListUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
}
