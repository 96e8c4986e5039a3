// Stand-in for the FingerGestures library: the per-finger events its detectors report (finger down, up,
// hover, motion), each with the finger's screen position and the selected object under it.
using UnityEngine;

public enum FingerMotionPhase
{
	None,
	Started,
	Updated,
	Ended,
}

public enum FingerHoverPhase
{
	None,
	Enter,
	Exit,
}

public class FingerEvent
{
	public FingerGestures.Finger Finger;
	public Vector2 Position;
	public GameObject Selection;
	public RaycastHit Hit;
	public FingerEventDetector Detector;
	public string Name;
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
	public float TimeHeldDown;
}

public class FingerHoverEvent : FingerEvent
{
	public FingerHoverPhase Phase = FingerHoverPhase.None;
}

public class FingerMotionEvent : FingerEvent
{
	public FingerMotionPhase Phase = FingerMotionPhase.None;
	public float ElapsedTime;
}
