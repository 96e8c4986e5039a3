// Stand-in for NGUI's UIButton: a clickable widget. On a click (the "OnClick" message) an enabled button
// runs its onClick list; isEnabled turns its collider on or off and swaps the sprite it shows.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	/// <summary>The object whose sprite shows the button's state (the button's own object when unset).</summary>
	public GameObject tweenTarget;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;

	UISprite StateSprite
	{
		get
		{
			UISprite sp = tweenTarget != null ? tweenTarget.GetComponent<UISprite>() : null;
			return sp != null ? sp : GetComponent<UISprite>();
		}
	}

	public string normalSprite
	{
		get
		{
			if (string.IsNullOrEmpty(mNormalSprite))
			{
				UISprite sp = StateSprite;
				if (sp != null) mNormalSprite = sp.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (isEnabled) ShowSprite(value);
		}
	}

	/// <summary>False when the script or its collider is off.</summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			string normal = normalSprite;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			ShowSprite(value ? normal : disabledSprite);
		}
	}

	void ShowSprite(string sprite)
	{
		UISprite sp = StateSprite;
		if (sp != null && !string.IsNullOrEmpty(sprite)) sp.spriteName = sprite;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
