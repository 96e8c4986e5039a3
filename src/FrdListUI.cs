using UnityEngine;

/// <summary>
/// The friends list. For now only what StreetUI calls: its tab buttons and its close button, which
/// the street hides when it opens the list.
/// </summary>
public class FrdListUI : YxBaseUI
{
    public GameObject[] mBtnTab;
    public GameObject m_BtnCloseList;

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
}
