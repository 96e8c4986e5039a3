/*
 * Screen-ratio helpers measure the device against a 1024x768 (4:3) design size; the file also
 * looks up shared managers and handles a texture-load callback. Ratios are worked out from Screen
 * on each call, except that GetDeviceReletiveOffset caches its first result in static fields.
 * IsIPadResolutionMode writes IPAD_RESOLUTION_SCALE_VALUE as it runs, so that field holds 0.8
 * until the method is called.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class GameHelper
{
    public static float IPAD_RESOLUTION_SCALE_VALUE = 0.8f;

    public static PaintMgr GetPaintMgr()
    {
        return PaintMgr.i;
    }

    public static PropManager GetPropManager()
    {
        PropManager ret = null;
        // The lookup goes by hierarchy path and returns null unless an object with a PropManager
        // component sits at _immortalObjects/PropManager.
        GameObject propGo = GameObject.Find("_immortalObjects/PropManager");
        if (propGo != null)
        {
            ret = propGo.GetComponent<PropManager>();
        }
        return ret;
    }

    public static float GetStandardAspect()
    {
        return 1024f / 768f;
    }

    public static float GetDeviceAspect()
    {
        return (float)Screen.width / Screen.height;
    }

    /// <summary>
    /// Screen width in design units once the height is scaled to 768; e.g. 1920x1080 gives
    /// 1920*768/1080 ≈ 1365, while 4:3 or narrower screens return 1024.
    /// </summary>
    public static float GetDeviceWidthToStandard()
    {
        float standardAspect = GetStandardAspect();
        var deviceAspect = (float)Screen.width / Screen.height;
        if (deviceAspect > standardAspect)
        {
            float scale = 768f / Screen.height;
            return Screen.width * scale;
        }
        return 1024f;
    }

    private static bool IsCalced = false;

    private static float offset = 0;

    /// <summary>
    /// 设备16:10和4:3同步之间的偏移值
    /// xml配置偏移值时确保用这个值，保证4:3设备与16:9设备内容都在屏幕范围内
    /// </summary>
    /// <returns></returns>
    public static float GetDeviceReletiveOffset()
    {
        // Worked out only once, so a later change of resolution leaves the cached offset as it
        // was.
        if (!IsCalced)
        {
            IsCalced = true;
            var _reletiveAspect = GetReletiveAspect();
            _reletiveAspect = _reletiveAspect > 1 ? 1f : _reletiveAspect;
            // At 1920x1080 the relative aspect is 1.333/1.778 = 0.75 and the width is about
            // 1365.3, so offset = 1365.3*0.25/10 ≈ 34.1.
            offset = GetDeviceWidthToStandard() * (1 - _reletiveAspect) / 10;
        }
        return offset;
    }

    /// <summary>
    /// 相对于4:3的设备的宽高比
    /// </summary>
    /// <returns></returns>
    public static float GetReletiveAspect()
    {
        float standardAspect = GetStandardAspect();
        var deviceAspect = (float) Screen.width/Screen.height;
        // Only screens wider than 4:3 give a ratio below 1; e.g. 16:10 gives 1.333/1.6 ≈ 0.833.
        if (deviceAspect > standardAspect)
        {
            return standardAspect/deviceAspect;
        }
        return 1;
    }

    public static bool IsIPadResolutionMode()
    {
        bool isNeedSet = false;
        float standardAspect = GetStandardAspect();
        var deviceAspect = (float)Screen.width / Screen.height;
        var tempOffest = deviceAspect - standardAspect;
        // True only for screens narrower than 4:3 by more than 0.001, e.g. 1280x1024 with an
        // aspect of 1.25.
        if (tempOffest < -0.001f)
        {
            isNeedSet = true;
            float _scale_width = 1024f / Screen.width;
            float _scale_height = 768f / Screen.height;
            var _width_scale_width = Screen.width*_scale_width;
            var _height_scale_width =Screen.height*_scale_width;
            Debug.Log("tempWidthOnWidth:"+_width_scale_width+"  tempHeightOnWidth:"+_height_scale_width);
            var _width_scale_height = Screen.width*_scale_height;
            var _height_scale_height = Screen.height*_scale_height;
            Debug.Log("tempWidthOnHeight:" + _width_scale_height + "  tempHeightOnHeight:" + _height_scale_height);
            var _sacle_height_value = _height_scale_width/768;
            var _sacle_width_value = _width_scale_height/1024;
            // For 1280x1024 the height fitted to the width gives 819.2/768 ≈ 1.067 and the width
            // fitted to the height gives 960/1024 = 0.9375, so the smaller value, 0.9375, is kept.
            IPAD_RESOLUTION_SCALE_VALUE = _sacle_height_value < _sacle_width_value
                ? _sacle_height_value
                : _sacle_width_value;
            UnityEngine.Debug.Log("IPAD_RESOLUTION_SCALE_VALUE :"+IPAD_RESOLUTION_SCALE_VALUE);
        }
        else
        {
            // At 4:3 or wider the scale is reset to 1 and false is returned.
            IPAD_RESOLUTION_SCALE_VALUE = 1;
        }
        return isNeedSet;
    }

    //NOTE: only single mode is supported first.
    public static bool IsSingleMode
    {
        get
        {
            return true;
        }
    }

    //load custom texture.
    public static void TextureCallBack(string path, string name, object obj, object param)
    {
        // Assigns only when obj is non-null and param is a UITexture; an obj that is not a Texture
        // sets mainTexture to null through the as cast.
        if (obj != null && param != null && param is UITexture)
        {
            (param as UITexture).mainTexture = obj as Texture;
        }
    }
}
