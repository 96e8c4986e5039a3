/// <summary>
/// The layers screens are opened on (UIParent.AddUIToLayer); each layer is a GameObject of that name
/// under UIParent, and the Unity layer of the same name (LayerTool.SetLayer) draws it.
/// </summary>
public enum UILayerDef
{
    BottomLayer,
    FullScreenLayer,
    MiddleLayer,
    TopLayer
}
