using UnityEngine;

/// <summary>
/// Shows a picture full size (a player's big head image, a photo of a painting). It opens with
/// the parameters object[] { Texture, the PaintItemSrc shown or null } (UIParent.AddUIToLayer).
/// </summary>
public class PictureViewUI : YxBaseUI
{
    public UITexture picture;

    /// <summary>
    /// The parameters it was opened with.
    /// </summary>
    public void SetParam(object param)
    {
        object[] arr = param as object[];
        if (arr != null && arr.Length > 0)
        {
            picture.mainTexture = arr[0] as Texture;
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<PictureViewUI>();
    }
}
