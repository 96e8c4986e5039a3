using UnityEngine;

/// <summary>
/// A slot of MainUI's goto menu: shows the button of the destination set in it; a slot without a
/// destination is a none slot and stays hidden.
/// </summary>
public class GotoElementAttr : MonoBehaviour
{
    public UISprite sprite;

    private GotoElementData data;

    public bool IsNoneAttr
    {
        get { return data == null; }
    }

    /// <summary>
    /// The destination of the slot, none for a none slot.
    /// </summary>
    public GotoElementData Data
    {
        get { return data; }
    }

    /// <summary>
    /// A tap on the slot's button: the player goes to its destination (House.GoTo).
    /// </summary>
    public void OnClick()
    {
        if (data != null)
        {
            House.GoTo(data.location);
        }
    }

    public void SetData(GotoElementData data)
    {
        this.data = data;
        if (data != null && sprite != null)
        {
            sprite.spriteName = data.spriteName;
        }
    }
}
