using UnityEngine;

/// <summary>
/// Very simple slider that can be used to fill the specified widget.
/// </summary>
[AddComponentMenu("NGUI/Interaction/NGUI YxProgress Bar")]
[ExecuteInEditMode]
public class YxUIProgressBar : UIProgressBar
{
    /// <summary>
    /// Set the visual elements' positions directly.
    /// </summary>
    public override void ForceUpdate()
    {
        if (mFG != null)
        {
            // The foreground may be any widget: a sprite, a texture...
            UIWidget sp = mFG;

            // At zero the foreground sprite is hidden, since an empty fill can still draw a sliver
            // of sprite.
            if (value == 0f)
            {
                NGUITools.SetActive(sp.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(sp.gameObject, true);
            }
        }

        base.ForceUpdate();

        // After the base layout the thumb is reset to the local origin whenever the value is zero.
        if (value == 0f && thumb != null)
        {
            thumb.localPosition = Vector3.zero;
        }
    }
}
