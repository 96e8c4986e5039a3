/*
 * Shows the achievement list for one type tab at a time, with a done/total count. On open it asks
 * for the viewed user's achievement data with FreshUI as the callback. It also draws at once from
 * what AchievementLogic already holds. Each tab change arrives in FreshItemList and redraws the
 * list for the new type. List rows read the current type through curTypeIndex when they refresh
 * after a claim, and closing can reopen the self-info panel.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.UI;

public class AchievementUI : YxBaseUI
{
    static AchievementUI ins;

    public static AchievementUI i { get { return ins; } }

    [SerializeField]
    private YxUIWrapContent itemWrap;
    public GameObject[] tabs;

    public UILabel label_AchievementCount;
    string curType;
    public string curTypeIndex { get { return curType; } }
    /// <summary>
    /// Static, so it keeps the value from the last OpenUI call until OnClickClose reads it.
    /// </summary>
    private static bool m_bIsOpenSelfUI = false;

    public static void OpenUI(bool bIsOpenSelfUI = false)
    {
        UIParent.AddUIToLayer<AchievementUI>(UILayerDef.MiddleLayer);
        m_bIsOpenSelfUI = bIsOpenSelfUI;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[] { label_AchievementCount });
    }

    void Awake()
    {
        ins = this;
        // Without Global, loads the Chinese language text and the achievement config here so the
        // panel can still run.
        if (Global.i == null)
        {//调试过程中没有Splash调用Global的初始化，在此进行
            LangMgr.xml = UnityTools.GetResources<string>("xml/lan/cn/txt", true);
            UnityTools.GetRes<string>("xml/lan/cn/achieve_config", "achieve_config", AchievementMgr.i.OnXmlLoaded, null, true);
        }

        // The shown type starts as the first tab's value, so tabs needs at least one entry with a
        // YxTabButton.
        curType = tabs[0].GetComponent<YxTabButton>().tabValue;
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        InitUI();
    }

    void InitUI()
    {
        RequestAchieveDatas();

        // 根据成就种类处理菜单tab
        int typeCount = 6;

        for (int i = 0; i < tabs.Length; i++)
        {
            if (null == tabs[i]) continue;

            if (i >= typeCount)
            {
                tabs[i].gameObject.SetActive(false);
            }
            else
            {
                tabs[i].gameObject.SetActive(true);
                UISprite sprIcon = GameTool.GetBtnSpriteInChild(tabs[i].gameObject); ;
                string tabValue = tabs[i].GetComponent<YxTabButton>().tabValue;
                if (null != sprIcon)
                {
                    sprIcon.spriteName = "AchievementType" + tabValue;
                }
            }
        }


        // Draws right away from data already held, before the request above answers.
        FreshUI(null);
    }

    void OnDestroy()
    {
        ins = null;
    }

    private void RequestAchieveDatas()
    {
        AchievementDto dto = GameTool.GetDto<AchievementDto>();
        dto.userId = UserMgr.i.curVisitUserId;
        dto.uiCallback = FreshUI;
        GetLogic<AchievementLogic>().GetAchieveData(dto);//请求响应包之后
    }

    public void FreshUI(BaseDto dto)//初始化成就数据时调用当前tab的列表显示   
    {
        ShowAchieveList(curType);
    }

    public void FreshItemList(object param) //点击tab时初始化，显示对应tab的成就
    {
        // param arrives from YxTabButton.CallBackOnChange through SendMessage as a TabParam.
        if (param == null) return;
        TabParam tParam = param as TabParam;
        curType = tParam.tabObj.GetComponent<YxTabButton>().tabValue;
        DebugTool.Log("----------------------------------------------AchievementUI:curType: " + curType);
        ShowAchieveList(curType);
    }

    void ShowAchieveList(string strType)
    {
        AchievementUI.i.itemWrap.ItemList = GetLogic<AchievementLogic>().GetTypeWrapItemList(curType);
        // Shows the localized label, then " :   ", then a count such as 4/20 for four done out of
        // twenty.
        label_AchievementCount.text = CommonUtils.BuildString(LocalLang.ACHIEVE_HAVE_DONE, " :   ", AchievementMgr.i.nHaveDoneAchievementNum, "/", AchievementMgr.i.nAchievementTotalCount);
    }


    void OnClickClose()
    {
        UIParent.RemoveUI<AchievementUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");

        if (m_bIsOpenSelfUI)
            SelfInfoUI.Open(UserMgr.i.VisitData);
    }

    public void OnClickLeftArrow()
    {
        if (null == itemWrap) return;

        itemWrap.MoveOnePageRelative(true);
    }

    public void OnClickRightArrow()
    {
        if (null == itemWrap) return;

        itemWrap.MoveOnePageRelative(false);
    }

}
