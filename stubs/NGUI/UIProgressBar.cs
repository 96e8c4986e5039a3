// Stand-in for NGUI's UIProgressBar: a bar whose value (0 to 1) fills its foreground widget. Setting a new
// value calls ForceUpdate and then runs onChange (with current set).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	public Transform thumb;
	/// <summary>0: any value; 2 or more: the value snaps to that many steps.</summary>
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected UIWidget mFG;
	protected UIWidget mBG;
	[SerializeField] protected float mValue = 1f;

	public UIWidget foregroundWidget
	{
		get { return mFG; }
		set { mFG = value; }
	}

	public UIWidget backgroundWidget
	{
		get { return mBG; }
		set { mBG = value; }
	}

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			float before = this.value;
			mValue = v;
			if (before == this.value) return;
			ForceUpdate();
			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	/// <summary>Shows the value: a sprite foreground gets it as its fill amount.</summary>
	public virtual void ForceUpdate()
	{
		UISprite sp = mFG as UISprite;
		if (sp != null) sp.fillAmount = value;
	}
}
