using UnityEngine;

/// <summary>
/// Very simple slider that can be used to fill the specified widget.
/// </summary>
[AddComponentMenu("NGUI/Interaction/NGUI YxSlider")]
[ExecuteInEditMode]
public class YxUISlider : YxUIProgressBar
{
}
