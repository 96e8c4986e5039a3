/*
 * Keeps a static handle to a full-screen layer UI. OpenUI adds it to FullScreenLayer and its Awake
 * stores the instance in _ins. CloseUI removes it only while _ins is set, then clears the handle.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Common.UI;

public class TravelBlackBackgroundUI : YxBaseUI {

    private static TravelBlackBackgroundUI  _ins;
    public static TravelBlackBackgroundUI i
    {
        get { return _ins; }
    }


    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TravelBlackBackgroundUI>(UILayerDef.FullScreenLayer);
    }


    public static void CloseUI()
    {
        if (null != _ins)
        {
            UIParent.RemoveUI<TravelBlackBackgroundUI>();
            // Clearing the handle makes a second CloseUI call do nothing.
            _ins = null;
        }
    }

    void Awake()
    {
        _ins = this;
    }

}
