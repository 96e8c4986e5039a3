/// <summary>
/// The notice shown while travelling.
/// </summary>
public class TravelNoticeUI : YxBaseUI
{
    public static TravelNoticeUI i;

    public UILabel lblNotice;

    /// <summary>
    /// The event of the map point told.
    /// </summary>
    public TravelMarkEventItemCfg markEvent;

    /// <summary>
    /// Tells the event of a map point (a tap on its event point, TravelMgr.OnTapMark).
    /// </summary>
    public static void OpenUI(TravelMarkEventItemCfg cfg)
    {
        TravelNoticeUI ui = UIParent.AddUIToLayer<TravelNoticeUI>(UILayerDef.MiddleLayer);
        ui.markEvent = cfg;
        ui.lblNotice.text = cfg.strNotice;
    }

    void Awake()
    {
        i = this;
    }

    void OnDestroy()
    {
        i = null;
    }
}
