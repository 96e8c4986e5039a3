// Stand-in for NGUI's UIToggle: a checkbox / radio button. Setting value runs onChange (with current set);
// turning one toggle of a group (group != 0) on turns the others of that group off. A click toggles it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange list is running.</summary>
	public static UIToggle current;

	public int group = 0;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	/// <summary>On when its screen opens (set in the prefab): Start turns it on, running onChange.</summary>
	public bool startsActive;

	[SerializeField] bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	/// <summary>The toggle of the group that is on, if any.</summary>
	public static UIToggle GetActiveToggle(int group)
	{
		foreach (UIToggle t in Object.FindObjectsOfType<UIToggle>())
			if (t.group == group && t.mIsActive) return t;
		return null;
	}

	public void Set(bool state)
	{
		if (state == mIsActive) return;
		if (!state && group != 0 && !optionCanBeNone) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in Object.FindObjectsOfType<UIToggle>())
				if (t != this && t.group == group && t.mIsActive) t.Force(false);
		}
		Force(state);
	}

	void Force(bool state)
	{
		mIsActive = state;
		UIToggle previous = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = previous; }
	}

	void Start()
	{
		if (startsActive) Set(true);
	}

	void OnClick()
	{
		if (enabled) value = group == 0 ? !value : true;
	}
}
