/*
 * The street screen: a lazily opened singleton holding a home-info panel and an empty-home
 * placeholder, both positioned from screen offsets. The i getter calls OpenUI, which looks up or
 * adds the UI only while the location is Street or Race. Awake stores _i and caches the panel's
 * starting local position. ShowHomeInfo records the chosen plate in StreetMgr and then shows
 * either the placeholder or the filled panel; UpdateHomeInfo later rereads that plate's data from
 * StreetMgr. The placeholder is hidden by moving it to hidePos, not by deactivating it.
 */
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Tool;

/****
 * 
 * 街道UI
 * 
 */
public class StreetUI : YxBaseUI
{
    /// <summary>
    /// Assigned in Awake. Outside Street and Race, i can return null while no instance exists.
    /// </summary>
    private static StreetUI _i;

    public GameObject m_gEmptyHome;
    public GameObject m_gHomeInfo;

    private HomeInfoAttr mHomeInfoAttr;
    public StreetMainUI mStreetMainUI;
    public UILabel labEmpty;

    public static StreetUI i
    {
        get
        {
            OpenUI();
            return _i;
        }
    }

    public static void OpenUI()
    {
        if (_i == null)
        {
            if (GlobalParameters.CurLocation == Location.Street || GlobalParameters.CurLocation == Location.Race)
            {
                StreetUI._i = UIParent.GetUI<StreetUI>();
                if (StreetUI._i == null)
                {
                    UIParent.AddUIToLayer<StreetUI>(UILayerDef.FullScreenLayer, false, null, null);
                }
            }
        }
    }



    public void OpenFrdUI()
    {
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(false, mStreetMainUI.gameObject);
        // Hides the street main UI, the friend list's tabs 1 and 2 and its close button, then asks
        // FrdMgr to load friend data.
        Com.Zalsafen.Common.Tool.UnityTools.SetActive(false, FrdListUI.i.mBtnTab[1], FrdListUI.i.mBtnTab[2], FrdListUI.i.m_BtnCloseList);
        FrdMgr.i.LoadFrdData(false);
    }

    public void CloseFrdUI()
    {
        // Friend data is saved to file before GC removes this UI.
        FrdMgr.i.SaveFrdToFile();
        i.GC();
    }

    public override void GC()
    {
        base.GC();
        // Removes the friend list along with this UI, and SportChooseUI only when its i is
        // non-null.
        UIParent.RemoveUI<StreetUI>();
        UIParent.RemoveUI<FrdListUI>();
        if (SportChooseUI.i != null)
        {
            UIParent.RemoveUI<SportChooseUI>();
        }
    }

    void Awake()
    {
        _i = this;
        mHomeInfoAttr = m_gHomeInfo.GetComponent<HomeInfoAttr>();
        // This starting position is reused by UpdateHomeInfo to place the panel or the placeholder
        // back.
        initHomeUIPos = mHomeInfoAttr.transform.localPosition;
    }

    void Start()
    {
        // The load process is registered with StreetMgr before the child UIs are initialised.
        StreetMgr.i.AddLoadProcess();
        InitUI();
        FreshLanguage();
        labEmpty.text = LocalLang.Street.STREET_TIP6;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labEmpty);
    }

    private void InitUI()
    {
        mStreetMainUI.InitUI();
        mHomeInfoAttr.InitUI();
    }

    private float GetScreenPosX(float offsetX)
    {
        // X is measured from the screen's left edge and divided by hPer, while y in SetScreenPos
        // is multiplied by vPer; e.g. screenWidth 1280, offsetX 100 and hPer 2 give (-640+100)/2 =
        // -270.
        return (-Constants.screenWidth / 2f + offsetX) / Constants.hPer;
    }

    private void SetScreenPos(Transform tf, float offsetX, float offsetY = 0)
    {
        Vector3 newPos = new Vector3(GetScreenPosX(offsetX), offsetY * Constants.vPer, 0);
        tf.localPosition = newPos;
    }
    public void SetShowHomeInfoPos(Vector3 vPos,float posY)
    {
        // World position is set first, then the panel shifts 200 local units left, with y replaced
        // by posY and z by 0.
        m_gHomeInfo.transform.position = vPos;
        float f = m_gHomeInfo.transform.localPosition.x;
        f -= 200;
        m_gHomeInfo.transform.localPosition = new Vector3(f,posY,0);
    }
    public void ShowHomeInfo(int nPlate, HomeInfoData data, float offsetX, float offsetY = 0)
    {
        // The plate is recorded before the checks. A plate below 10000 or null data shows the
        // placeholder, e.g. plate 9999 always does.
        StreetMgr.i.m_nCurrPlate = nPlate;
        if (nPlate < 10000)
        {
            ShowEmptyHome(offsetX);
            return;
        }

        if (data == null)
        {
            ShowEmptyHome(offsetX);
            return;
        }
        HideEmptyHome();
        if (!mHomeInfoAttr.m_isShow)
        {
            mHomeInfoAttr.SetShow(true);
        }
        SetScreenPos(m_gHomeInfo.transform, offsetX, offsetY);

        // Panel data is replaced only when the plate changes; for the player's own plate it is
        // rebuilt from MyUserData, not taken from the data argument.
        if (mHomeInfoAttr.GetCurrPlate() != nPlate)
        {
            UserData selfData = UserMgr.i.MyUserData;
            if (nPlate == selfData.nPlate)
            {
                mHomeInfoAttr.SetData(new HomeInfoData(selfData));
            }
            else
            {
                mHomeInfoAttr.SetData(data);
            }
        }
    }

    public void HideHomeInfo()
    {
        mHomeInfoAttr.SetShow(false);
        HideEmptyHome();
    }

    public void UpdateHomeInfo()
    {
        DebugTool.Log("更新门牌 ", StreetMgr.i.m_nCurrPlate, "的UI");

        // Both flags are fixed true, so only the null check on the data picks the branch.
        bool isNull = true;
        bool isSelf = true;

        HomeInfoData data = StreetMgr.i.GetHomeInfoData(StreetMgr.i.m_nCurrPlate, true);
        if (data == null)
        {
            if (isNull)
            {
                // With no data the panel is hidden and the placeholder is moved back to the cached
                // start position.
                mHomeInfoAttr.SetShow(false);
                m_gEmptyHome.transform.localPosition = initHomeUIPos;
            }
        }
        else
        {
            if (isSelf)
            {
                HideEmptyHome();
                mHomeInfoAttr.SetShow(true);
                mHomeInfoAttr.SetData(data);
                m_gHomeInfo.transform.localPosition = initHomeUIPos;
            }
        }
    }

    private void ShowEmptyHome(float offsetX)
    {
        mHomeInfoAttr.SetShow(false);
        SetScreenPos(m_gEmptyHome.transform, offsetX);
    }

    private void HideEmptyHome()
    {
        // Moves the placeholder to (4000, 4000, 4000) in local space.
        m_gEmptyHome.transform.localPosition = hidePos;
    }

    /// <summary>
    /// 返回家
    /// </summary>
    public void OnBackHome()
    {
        DebugTool.Log("Back Home");
        // The object is destroyed before House.OpenScene is called.
        Destroy(gameObject);
        House.OpenScene();
    }

    private void OnBtnClick(GameObject obj)
    {
        // The click hides the placeholder only when the placeholder itself was clicked.
        if (obj == m_gEmptyHome)
        {
            HideEmptyHome();
        }
    }

    Vector3 initHomeUIPos = Vector3.zero;
    Vector3 hidePos = Vector3.one * 4000;
}
