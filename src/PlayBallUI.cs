using UnityEngine;

/// <summary>
/// The ball game's counter (Ball): while a pet heads the ball it shows the hits of this game and
/// the player's best.
/// </summary>
public class PlayBallUI : YxBaseUI
{
    public UILabel lblCount;

    private static PlayBallUI _i;

    public static PlayBallUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<PlayBallUI>(UILayerDef.MiddleLayer);
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<PlayBallUI>();
    }

    void Awake()
    {
        _i = this;
        UpdateBallCount(0, 0);
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    /// <summary>
    /// count hits so far, max the player's best game.
    /// </summary>
    public void UpdateBallCount(int count, int max)
    {
        lblCount.text = count + "/" + max;
    }
}
