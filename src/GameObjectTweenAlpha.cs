/*
 * Tween that fades a GameObject and all its descendants by lerping the alpha of every renderer
 * material found under it. The materials are collected once, on first use of cachedMats. value
 * reads the first material's alpha and writes one alpha to all of them, and OnUpdate moves value
 * from from to to as the tween factor advances.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tween the object's alpha.
/// </summary>

public class GameObjectTweenAlpha : UITweener
{
    private List<Material> mCachedMats;

    /// <summary>
    /// Alpha values the tween runs between.
    /// </summary>

    [Range(0f, 1f)] public float from = 1f;
    [Range(0f, 1f)] public float to = 1f;

    /// <summary>
    /// Cached materials that need to have their alpha modified.
    /// </summary>

    public List<Material> cachedMats
    {
        get
        {
            if (mCachedMats == null)
            {
                // The lookup runs only once; renderers added under the object later are not picked
                // up.
                mCachedMats = FindMaterialsInChildren(this.gameObject);
            }
            return mCachedMats;
        }
    }

    private List<Material> FindMaterialsInChildren(GameObject go)
    {
        List<Material> matList = new List<Material>();

        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            // Renderer.materials gives this renderer's own material instances, so the fade does
            // not change shared material assets.
            foreach (var item in renderer.materials)
            {
                matList.Add(item);
            }
        }

        for (int i = 0; i < go.transform.childCount; i++)
        {
            matList.AddRange(FindMaterialsInChildren(go.transform.GetChild(i).gameObject));
        }

        return matList;
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    [System.Obsolete("Use 'value' instead")]
    public float alpha
    {
        get
        {
            return value;
        }
        set
        {
            this.value = value;
        }
    }

    public float value
    {
        get
        {
            if (cachedMats == null || cachedMats.Count == 0)
            {
                return 0;
            }
            // The first material stands for the whole set; an object without materials reads as
            // alpha 0.
            return cachedMats[0].color.a;
        }
        set
        {
            if (cachedMats == null || cachedMats.Count == 0)
            {
                return;
            }

            // The cachedMats check above has filled mCachedMats, so the field can be used directly
            // here.
            for (int i = 0; i < mCachedMats.Count; i++)
            {
                Color color = mCachedMats[i].color;
                color.a = value;
                mCachedMats[i].color = color;
            }
        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public GameObjectTweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        GameObjectTweenAlpha comp = UITweener.Begin<GameObjectTweenAlpha>(go, duration);
        // Starts from the current alpha, so a new tween continues from wherever the object already
        // is.
        comp.from = comp.value;
        comp.to = alpha;

        // A zero or negative duration applies the end alpha at once and disables the tween, e.g.
        // Begin(go, 0, 0.5f) leaves every material at alpha 0.5.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}
