using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// The panel of a home of the street (StreetUI's home info): its plate, its owner's name and level,
/// and the button that visits it.
/// </summary>
public class HomeInfoAttr : MonoBehaviour
{
    public UILabel lblPlate;
    public UILabel lblName;
    public UILabel lblLevel;
    public GameObject btnVisit;

    /// <summary>
    /// Whether the panel is shown.
    /// </summary>
    public bool m_isShow;

    private HomeInfoData data;

    public void InitUI()
    {
        SetShow(false);
    }

    public void SetShow(bool show)
    {
        m_isShow = show;
        gameObject.SetActive(show);
    }

    /// <summary>
    /// The plate of the home shown, 0 for none.
    /// </summary>
    public int GetCurrPlate()
    {
        return data == null || data.userData == null ? 0 : data.userData.nPlate;
    }

    public void SetData(HomeInfoData data)
    {
        this.data = data;
        UserData userData = data.userData;
        lblPlate.text = userData.nPlate.ToString();
        lblName.text = userData.m_NickName;
        lblLevel.text = userData.m_nLv.ToString();
    }

    /// <summary>
    /// Visits the home shown.
    /// </summary>
    public void OnClickVisit()
    {
        StreetMgr.i.VisitHome(data);
    }
}
