// Stand-in for the FingerGestures library: the gestures its recognizers report (tap, drag, swipe, pinch,
// point-cloud), each with its position on screen and the selected object (the one under the finger).
using System.Collections.Generic;
using UnityEngine;

public enum ContinuousGesturePhase
{
	None,
	Started,
	Updated,
	Ended,
}

public abstract class Gesture
{
	public Vector2 Position;
	public Vector2 StartPosition;
	/// <summary>The object under the finger(s), if any.</summary>
	public GameObject Selection;
	public RaycastHit Hit;
	public List<FingerGestures.Finger> Fingers = new List<FingerGestures.Finger>();
	public GestureRecognizer Recognizer;
	public float StartTime;

	public float ElapsedTime { get { return Time.time - StartTime; } }
}

/// <summary>A gesture reported once (tap, swipe, point-cloud).</summary>
public abstract class DiscreteGesture : Gesture
{
}

/// <summary>A gesture reported in phases: Started, then Updated while it goes on, then Ended.</summary>
public abstract class ContinuousGesture : Gesture
{
	public ContinuousGesturePhase Phase = ContinuousGesturePhase.None;
}

public class TapGesture : DiscreteGesture
{
	public int Taps = 1;
}

public class DragGesture : ContinuousGesture
{
	/// <summary>The move since the last report.</summary>
	public Vector2 DeltaMove;
	/// <summary>The move since the drag started.</summary>
	public Vector2 TotalMove;
}

public class SwipeGesture : DiscreteGesture
{
	public Vector2 Move;
	public float Velocity;
	public FingerGestures.SwipeDirection Direction;
}

public class PinchGesture : ContinuousGesture
{
	/// <summary>The change of the gap since the last report (positive: fingers apart).</summary>
	public float Delta;
	/// <summary>The distance between the two fingers.</summary>
	public float Gap;
}

public class PointCloudGesture : DiscreteGesture
{
	public float MatchDistance;
	public float MatchScore;
}
