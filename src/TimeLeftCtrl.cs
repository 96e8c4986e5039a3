using Com.Zalsafen.Common.Data;
using UnityEngine;

/// <summary>
/// The clock over an item whose search is going on ("find_time_left", PaintMgr): it tells the time
/// left to the search's end (BagItem.findEndTime), shows fully when tapped and fades out after a
/// while; once the time is up the item may be harvested and the clock gives way to the item's
/// finished mark.
/// </summary>
public class TimeLeftCtrl : MonoBehaviour
{
    /// <summary>
    /// Seconds the clock takes to fade out after it was shown.
    /// </summary>
    private const float FADE_TIME = 3f;

    private BagItem data;

    /// <summary>
    /// How much the clock shows, from 1 (fully) to 0.
    /// </summary>
    public float alpha = 1f;

    public void SetData(BagItem item)
    {
        data = item;
        FreshAlpha();
    }

    /// <summary>
    /// The time left to the search's end, zero once it is over.
    /// </summary>
    public System.TimeSpan TimeLeft
    {
        get
        {
            if (data == null || BaseData.nowServerDateTime >= data.findEndTime)
            {
                return System.TimeSpan.Zero;
            }
            return data.findEndTime - BaseData.nowServerDateTime;
        }
    }

    public bool IsReadyToHarvest()
    {
        return data != null && BaseData.nowServerDateTime >= data.findEndTime;
    }

    /// <summary>
    /// Shows the clock fully again.
    /// </summary>
    public void FreshAlpha()
    {
        alpha = 1f;
        ShowAlpha();
    }

    private void ShowAlpha()
    {
        Renderer r = GetComponent<Renderer>();
        if (r != null)
        {
            Color c = r.material.color;
            c.a = alpha;
            r.material.color = c;
        }
    }

    void Update()
    {
        if (alpha > 0f)
        {
            alpha = Mathf.Max(0f, alpha - Time.deltaTime / FADE_TIME);
            ShowAlpha();
        }
        if (IsReadyToHarvest() && transform.parent != null)
        {
            PaintMgr.i.AddFindTimeLeftCtrlToTf(transform.parent, data);
        }
    }
}
