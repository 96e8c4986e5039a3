// Stand-in for NGUI's UIWidget: the base of the drawn UI elements (labels, sprites, textures). It keeps
// colour, alpha, depth and size for the code that reads them; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	protected Color mColor = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>Would size the widget to its source image; with nothing drawn the size stays as it is.</summary>
	public virtual void MakePixelPerfect() { }
}
