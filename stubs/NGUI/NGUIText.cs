// Stand-in for NGUI's NGUIText: text layout settings; only the pixel density the callers divide by.
public static class NGUIText
{
	public static float pixelDensity = 1f;
}
