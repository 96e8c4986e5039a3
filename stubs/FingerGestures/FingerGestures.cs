// Stand-in for the FingerGestures library's FingerGestures class: the finger record, the swipe directions
// and GetSwipeDirection. Touch input is not read; the host and the tests play a gesture on a scene object
// with Tap / DoubleTap / Drag, which the active recognizers and detectors report as the library does
// (to their own object and to the selected object, see GestureRecognizer).
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public class Finger
	{
		public int Index;
		public bool IsDown;
		public Vector2 Position;
		public Vector2 StartPosition;
		public Vector2 PreviousPosition;
		public float StartTime;

		public Finger(int index) { Index = index; }
	}

	[Flags]
	public enum SwipeDirection
	{
		None = 0,
		Right = 1 << 0,
		Left = 1 << 1,
		Up = 1 << 2,
		Down = 1 << 3,
		UpperLeftDiagonal = 1 << 4,
		UpperRightDiagonal = 1 << 5,
		LowerRightDiagonal = 1 << 6,
		LowerLeftDiagonal = 1 << 7,
		Vertical = Up | Down,
		Horizontal = Right | Left,
		Cross = Vertical | Horizontal,
		UpperDiagonals = UpperLeftDiagonal | UpperRightDiagonal,
		LowerDiagonals = LowerLeftDiagonal | LowerRightDiagonal,
		Diagonals = UpperDiagonals | LowerDiagonals,
		All = Cross | Diagonals,
	}

	/// <summary>The nearest of the eight directions to the move (screen y up); None when the angle to it is
	/// more than tolerance (0 to 1) times half the 45 degrees between two directions, or the move is zero.</summary>
	public static SwipeDirection GetSwipeDirection(Vector2 dir, float tolerance)
	{
		if (dir.sqrMagnitude < 1e-12f) return SwipeDirection.None;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		if (angle < 0f) angle += 360f;
		int sector = Mathf.RoundToInt(angle / 45f) % 8;
		float off = Mathf.Abs(angle - sector * 45f);
		if (off > 180f) off = 360f - off;
		if (off > 22.5f * Mathf.Clamp01(tolerance)) return SwipeDirection.None;
		switch (sector)
		{
			case 0: return SwipeDirection.Right;
			case 1: return SwipeDirection.UpperRightDiagonal;
			case 2: return SwipeDirection.Up;
			case 3: return SwipeDirection.UpperLeftDiagonal;
			case 4: return SwipeDirection.Left;
			case 5: return SwipeDirection.LowerLeftDiagonal;
			case 6: return SwipeDirection.Down;
			default: return SwipeDirection.LowerRightDiagonal;
		}
	}

	/// <summary>A tap on the target: finger down, hover enter, finger up, hover exit, then "OnTap" from the
	/// single-tap recognizers.</summary>
	public static void Tap(GameObject target)
	{
		Vector2 pos = ScreenPosition(target);
		Finger finger = Press(target, pos);
		Release(target, finger);
		foreach (TapRecognizer r in Active<TapRecognizer>())
			if (r.RequiredTaps <= 1) r.Report(NewTap(target, finger, 1));
	}

	/// <summary>Two taps on the target: the single-tap recognizers report twice, the double-tap ones
	/// (RequiredTaps 2) once.</summary>
	public static void DoubleTap(GameObject target)
	{
		Vector2 pos = ScreenPosition(target);
		for (int i = 1; i <= 2; i++)
		{
			Finger finger = Press(target, pos);
			Release(target, finger);
			foreach (TapRecognizer r in Active<TapRecognizer>())
				if (r.RequiredTaps <= 1 || (i == 2 && r.RequiredTaps == 2)) r.Report(NewTap(target, finger, i));
		}
	}

	/// <summary>A one-finger drag starting on the target and moving by delta (screen pixels, y up): finger
	/// down and hover enter, the drag Started, finger motion Started, the drag Updated with the move, then
	/// finger up, hover exit, the drag Ended and finger motion Ended.</summary>
	public static void Drag(GameObject target, Vector2 delta)
	{
		Vector2 start = ScreenPosition(target);
		Finger finger = Press(target, start);
		Report(NewDrag(target, finger, ContinuousGesturePhase.Started, Vector2.zero, Vector2.zero));

		finger.PreviousPosition = finger.Position;
		finger.Position = start + delta;
		Engine.SetMousePosition(finger.Position);
		foreach (FingerMotionDetector d in Active<FingerMotionDetector>())
			d.Report(NewMotion(target, finger, FingerMotionPhase.Started));
		Report(NewDrag(target, finger, ContinuousGesturePhase.Updated, delta, delta));

		Release(target, finger);
		Report(NewDrag(target, finger, ContinuousGesturePhase.Ended, Vector2.zero, delta));
		foreach (FingerMotionDetector d in Active<FingerMotionDetector>())
			d.Report(NewMotion(target, finger, FingerMotionPhase.Ended));
	}

	/// <summary>The same drag with the finger held down for seconds of game time: finger down and the drag
	/// Started now; each frame the finger moves its share of delta (finger motion, the drag Updated); when
	/// the time is up, finger up, the drag Ended and finger motion Ended.</summary>
	public static void Drag(GameObject target, Vector2 delta, float seconds)
	{
		if (seconds <= 0f)
		{
			Drag(target, delta);
			return;
		}
		Finger finger = Press(target, ScreenPosition(target));
		Report(NewDrag(target, finger, ContinuousGesturePhase.Started, Vector2.zero, Vector2.zero));
		HeldDrag held = new GameObject("finger").AddComponent<HeldDrag>();
		held.target = target;
		held.finger = finger;
		held.delta = delta;
		held.seconds = seconds;
	}

	/// <summary>The finger of a held drag, moved by the frame loop.</summary>
	class HeldDrag : MonoBehaviour
	{
		internal GameObject target;
		internal Finger finger;
		internal Vector2 delta;
		internal float seconds;
		bool moving;

		void Update()
		{
			float share = Mathf.Clamp01((Time.time - finger.StartTime) / seconds);
			Vector2 total = delta * share;
			Vector2 step = finger.StartPosition + total - finger.Position;
			finger.PreviousPosition = finger.Position;
			finger.Position = finger.StartPosition + total;
			Engine.SetMousePosition(finger.Position);
			foreach (FingerMotionDetector d in Active<FingerMotionDetector>())
				d.Report(NewMotion(target, finger, moving ? FingerMotionPhase.Updated : FingerMotionPhase.Started));
			moving = true;
			Report(NewDrag(target, finger, ContinuousGesturePhase.Updated, step, total));
			if (share < 1f) return;
			Release(target, finger);
			Report(NewDrag(target, finger, ContinuousGesturePhase.Ended, Vector2.zero, delta));
			foreach (FingerMotionDetector d in Active<FingerMotionDetector>())
				d.Report(NewMotion(target, finger, FingerMotionPhase.Ended));
			Destroy(gameObject);
		}
	}

	/// <summary>The target's position on screen through the main camera; zero without one.</summary>
	static Vector2 ScreenPosition(GameObject target)
	{
		Camera cam = Camera.main;
		if (cam == null || target == null) return Vector2.zero;
		Vector3 p = cam.WorldToScreenPoint(target.transform.position);
		return new Vector2(p.x, p.y);
	}

	static List<T> Active<T>() where T : Behaviour
	{
		List<T> list = new List<T>();
		foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
			if (c.enabled) list.Add(c);
		return list;
	}

	static Finger Press(GameObject target, Vector2 pos)
	{
		Finger finger = new Finger(0);
		finger.IsDown = true;
		finger.Position = finger.StartPosition = finger.PreviousPosition = pos;
		finger.StartTime = Time.time;
		// The finger is where the mouse pointer is, as for a touch in Unity.
		Engine.SetMousePosition(pos);
		foreach (FingerDownDetector d in Active<FingerDownDetector>())
			d.Report(new FingerDownEvent { Finger = finger, Position = pos, Selection = target });
		foreach (FingerHoverDetector d in Active<FingerHoverDetector>())
			d.Report(new FingerHoverEvent { Finger = finger, Position = pos, Selection = target, Phase = FingerHoverPhase.Enter });
		return finger;
	}

	static void Release(GameObject target, Finger finger)
	{
		finger.IsDown = false;
		foreach (FingerUpDetector d in Active<FingerUpDetector>())
			d.Report(new FingerUpEvent { Finger = finger, Position = finger.Position, Selection = target, TimeHeldDown = Time.time - finger.StartTime });
		foreach (FingerHoverDetector d in Active<FingerHoverDetector>())
			d.Report(new FingerHoverEvent { Finger = finger, Position = finger.Position, Selection = target, Phase = FingerHoverPhase.Exit });
	}

	static TapGesture NewTap(GameObject target, Finger finger, int taps)
	{
		TapGesture g = new TapGesture { Taps = taps, Position = finger.Position, StartPosition = finger.StartPosition, Selection = target, StartTime = finger.StartTime };
		g.Fingers.Add(finger);
		return g;
	}

	static DragGesture NewDrag(GameObject target, Finger finger, ContinuousGesturePhase phase, Vector2 deltaMove, Vector2 totalMove)
	{
		DragGesture g = new DragGesture { Phase = phase, DeltaMove = deltaMove, TotalMove = totalMove, Position = finger.Position, StartPosition = finger.StartPosition, Selection = target, StartTime = finger.StartTime };
		g.Fingers.Add(finger);
		return g;
	}

	static FingerMotionEvent NewMotion(GameObject target, Finger finger, FingerMotionPhase phase)
	{
		return new FingerMotionEvent { Finger = finger, Position = finger.Position, Selection = target, Phase = phase, ElapsedTime = Time.time - finger.StartTime };
	}

	static void Report(DragGesture g)
	{
		foreach (DragRecognizer r in Active<DragRecognizer>()) r.Report(g);
	}
}
