using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// The screens' root (Global.uiParent): each layer of UILayerDef is a GameObject of that name under
/// it, and each open screen is a GameObject carrying its component under its layer. One screen of a
/// class is open at a time.
/// </summary>
public class UIParent : MonoBehaviour
{
    private static UIParent _i;

    private static Dictionary<Type, MonoBehaviour> uiDict = new Dictionary<Type, MonoBehaviour>();

    private Dictionary<UILayerDef, Transform> layerDict = new Dictionary<UILayerDef, Transform>();

    void Awake()
    {
        _i = this;
        uiDict.Clear();
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    /// <summary>
    /// The one UIParent (Global's uiParent); one of its own, kept through level loads, when the scene
    /// has none.
    /// </summary>
    private static UIParent i
    {
        get
        {
            if (_i == null)
            {
                GameObject go = new GameObject("UIParent");
                DontDestroyOnLoad(go);
                go.AddComponent<UIParent>();
            }
            return _i;
        }
    }

    private Transform GetLayer(UILayerDef layer)
    {
        Transform tf;
        if (!layerDict.TryGetValue(layer, out tf) || tf == null)
        {
            tf = new GameObject(layer.ToString()).transform;
            tf.parent = transform;
            layerDict[layer] = tf;
        }
        return tf;
    }

    public static T AddUIToLayer<T>(UILayerDef layer) where T : MonoBehaviour
    {
        return AddUIToLayer<T>(layer, false, null, null);
    }

    /// <summary>
    /// param: a Transform is the screen's own object, already made by the caller (NoticeUI); any
    /// other param goes to the screen's SetParam.
    /// </summary>
    public static T AddUIToLayer<T>(UILayerDef layer, object param) where T : MonoBehaviour
    {
        return AddUIToLayer<T>(layer, false, param, null);
    }

    public static T AddUIToLayer<T>(UILayerDef layer, bool hideOtherLayers, object param) where T : MonoBehaviour
    {
        return AddUIToLayer<T>(layer, hideOtherLayers, param, null);
    }

    /// <summary>
    /// Opens the screen T on the layer and returns it; a screen of T already open is returned as it is.
    /// Its object is the one given as param (a Transform) or a copy of its prefab (UIConst.GetUIPath),
    /// named after the class. hideOtherLayers hides the other layers. call, when given, is called
    /// with the screen once it is open.
    /// </summary>
    public static T AddUIToLayer<T>(UILayerDef layer, bool hideOtherLayers, object param, CallFunc call) where T : MonoBehaviour
    {
        T ui = GetUI<T>();
        if (ui == null)
        {
            GameObject go;
            Transform tf = param as Transform;
            if (tf != null)
            {
                go = tf.gameObject;
            }
            else
            {
                go = UnityTools.GetResources<GameObject>(UIConst.GetUIPath(typeof(T).Name));
                if (go == null)
                {
                    go = new GameObject();
                }
                go.name = typeof(T).Name;
            }
            go.transform.parent = i.GetLayer(layer);
            ui = go.GetComponent<T>();
            if (ui == null)
            {
                ui = go.AddComponent<T>();
            }
            uiDict[typeof(T)] = ui;
            // Any other param is the new screen's to read (PictureViewUI: its picture).
            if (tf == null && param != null)
            {
                ui.SendMessage("SetParam", param, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (hideOtherLayers)
        {
            foreach (UILayerDef other in Enum.GetValues(typeof(UILayerDef)))
            {
                if (other != layer)
                {
                    i.GetLayer(other).gameObject.SetActive(false);
                }
            }
        }

        if (call != null)
        {
            call(ui);
        }
        return ui;
    }

    /// <summary>
    /// The open screen of T, or null.
    /// </summary>
    public static T GetUI<T>() where T : MonoBehaviour
    {
        MonoBehaviour ui;
        if (!uiDict.TryGetValue(typeof(T), out ui))
        {
            return null;
        }
        if (ui == null)
        {
            uiDict.Remove(typeof(T));
            return null;
        }
        return ui as T;
    }

    /// <summary>
    /// Shows again the open screen of T that was hidden.
    /// </summary>
    public static void RevealUI<T>() where T : MonoBehaviour
    {
        T ui = GetUI<T>();
        if (ui != null)
        {
            ui.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows again a layer hidden when a screen was opened over the other layers.
    /// </summary>
    public static void RevealLayer(UILayerDef layer)
    {
        i.GetLayer(layer).gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the screen of T: its object is destroyed.
    /// </summary>
    public static void RemoveUI<T>() where T : MonoBehaviour
    {
        T ui = GetUI<T>();
        uiDict.Remove(typeof(T));
        if (ui != null)
        {
            Destroy(ui.gameObject);
        }
    }
}
