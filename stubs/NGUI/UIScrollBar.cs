// Stand-in for NGUI's UIScrollBar: a slider whose thumb size (barSize, 0 to 1) is the visible share of the
// content.
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mSize == v) return;
			mSize = v;
			ForceUpdate();
		}
	}
}
