// Stand-in for NGUI's RealTime: time that ignores the time scale, following the engine's frame loop.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.unscaledTime; } }

	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
