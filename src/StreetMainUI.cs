using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// The street's main panel: a row for each home along the street (StreetMgr.Homes) showing its plate
/// and its owner; choosing a row shows that home's panel (StreetUI.ShowHomeInfo).
/// </summary>
public class StreetMainUI : MonoBehaviour
{
    /// <summary>
    /// Width of a home on the screen: the rows follow one another from the left.
    /// </summary>
    private const float HOME_WIDTH = 200f;

    private List<GameObject> rows = new List<GameObject>();

    /// <summary>
    /// The rows of the homes, made again from the homes loaded.
    /// </summary>
    public void InitUI()
    {
        foreach (GameObject row in rows)
        {
            Destroy(row);
        }
        rows.Clear();
        List<HomeInfoData> homes = StreetMgr.i.Homes;
        for (int n = 0; n < homes.Count; n++)
        {
            UserData userData = homes[n].userData;
            GameObject row = new GameObject("home_" + userData.nPlate);
            row.transform.parent = transform;
            row.transform.localPosition = new Vector3(n * HOME_WIDTH, 0f, 0f);
            UILabel label = row.AddComponent<UILabel>();
            label.text = userData.nPlate + " " + userData.m_NickName;
            rows.Add(row);
        }
    }

    /// <summary>
    /// The rows shown, in the order of the plates.
    /// </summary>
    public List<GameObject> Rows
    {
        get { return rows; }
    }

    /// <summary>
    /// A row was chosen: its home's panel shows over it.
    /// </summary>
    public void OnClickHome(GameObject row)
    {
        int index = rows.IndexOf(row);
        if (index < 0)
        {
            return;
        }
        HomeInfoData data = StreetMgr.i.Homes[index];
        StreetUI street = UIParent.GetUI<StreetUI>();
        if (street != null)
        {
            street.ShowHomeInfo(data.userData.nPlate, data, HOME_WIDTH / 2f + index * HOME_WIDTH);
        }
    }
}
