/*
 * Forwards a lamp tap to House.i.SetWallPotTexture with false and true.
 */
using UnityEngine;

public class WallLampSrc : MonoBehaviour
{
	public void OnTapLamp()
	{
		House.i.SetWallPotTexture(false, true);
	}
}
