using UnityEngine;

/// <summary>
/// The market's screen (MainUI's market button): it holds the trade panel (TradeUI), which runs the
/// market.
/// </summary>
public class MarketUI : YxBaseUI
{
    private static MarketUI _i;

    public TradeUI tradeUI;

    public static MarketUI i
    {
        get { return _i; }
    }

    void Awake()
    {
        _i = this;
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<MarketUI>(UILayerDef.FullScreenLayer);
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<MarketUI>();
    }
}
