using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// The effect shown on the top layer where a pick-up (PickedExp, PickedItem) arrives: a mark that
/// rises and fades away. The screen opens itself the first time it is asked for.
/// </summary>
public class ExpEffectUI : YxBaseUI
{
    private const string EFFECT_PATH = "Prefab/Effect/exp_effect";

    /// <summary>
    /// How long an effect shows, in seconds, and how far it rises meanwhile.
    /// </summary>
    private const float EFFECT_TIME = 1f;
    private const float EFFECT_RISE = 60f;

    private static ExpEffectUI _i;

    public static ExpEffectUI i
    {
        get
        {
            if (_i == null)
            {
                UIParent.AddUIToLayer<ExpEffectUI>(UILayerDef.TopLayer);
            }
            return _i;
        }
    }

    void Awake()
    {
        _i = this;
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    /// <summary>
    /// Shows an effect at pos, a position on the screen's layer (its centre is 0, 0).
    /// </summary>
    public void ShowExpEffect(Vector3 pos)
    {
        GameObject effect = UnityTools.GetResources<GameObject>(EFFECT_PATH);
        if (effect == null)
        {
            effect = new GameObject();
        }
        effect.name = "exp_effect";
        effect.transform.parent = transform;
        effect.transform.localPosition = pos;
        effect.transform.localScale = Vector3.one;
        TweenPosition.Begin(effect, EFFECT_TIME, pos + Vector3.up * EFFECT_RISE);
        TweenAlpha.Begin(effect, EFFECT_TIME, 0f);
        Destroy(effect, EFFECT_TIME);
    }
}
