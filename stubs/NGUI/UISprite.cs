// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas; it holds the sprite name and the
// fill amount (0 to 1).
using UnityEngine;

public class UISprite : UIWidget
{
	string mSpriteName = "";
	float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
