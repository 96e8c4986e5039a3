// Stand-in for the A* Pathfinding Project's AstarMath: the one maths helper the game calls.
using UnityEngine;

namespace Pathfinding
{
	public static class AstarMath
	{
		/// <summary>The point at t (clamped to 0..1) on the cubic Bezier curve from p0 to p3 with the control
		/// points p1 and p2.</summary>
		public static Vector3 CubicBezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
		{
			t = Mathf.Clamp01(t);
			float u = 1f - t;
			return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
		}
	}
}
