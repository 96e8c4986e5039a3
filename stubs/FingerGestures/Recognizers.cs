// Stand-in for the FingerGestures library: the recognizer and detector components. Each reports what it
// sees by Unity's SendMessage: the message named EventMessageName, with the gesture / finger event as its
// argument, to EventMessageTarget (its own object when unset) and, when SendMessageToSelection, to the
// selected object. Input is not read here: FingerGestures.Tap / DoubleTap / Drag feed them.
using UnityEngine;

public abstract class GestureRecognizer : MonoBehaviour
{
	public string EventMessageName;
	/// <summary>Where the messages go; the recognizer's own object when unset (a property, so that no
	/// placeholder object is put in it).</summary>
	public GameObject EventMessageTarget { get; set; }
	public bool UseSendMessage = true;
	public bool SendMessageToSelection = true;
	public int RequiredFingerCount = 1;

	protected GestureRecognizer(string messageName) { EventMessageName = messageName; }

	internal void Report(Gesture gesture)
	{
		if (!UseSendMessage || string.IsNullOrEmpty(EventMessageName)) return;
		gesture.Recognizer = this;
		GameObject target = EventMessageTarget != null ? EventMessageTarget : gameObject;
		target.SendMessage(EventMessageName, gesture, SendMessageOptions.DontRequireReceiver);
		if (SendMessageToSelection && gesture.Selection != null && gesture.Selection != target)
			gesture.Selection.SendMessage(EventMessageName, gesture, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Reports "OnTap"; with RequiredTaps 2 (and a message such as "OnDoubleTap") it reports double taps.</summary>
public class TapRecognizer : GestureRecognizer
{
	public int RequiredTaps = 1;

	public TapRecognizer() : base("OnTap") { }
}

public class DragRecognizer : GestureRecognizer
{
	public DragRecognizer() : base("OnDrag") { }
}

public class SwipeRecognizer : GestureRecognizer
{
	public SwipeRecognizer() : base("OnSwipe") { }
}

public class PinchRecognizer : GestureRecognizer
{
	public PinchRecognizer() : base("OnPinch") { RequiredFingerCount = 2; }
}

public abstract class FingerEventDetector : MonoBehaviour
{
	public string MessageName;
	/// <summary>Where the messages go; the detector's own object when unset.</summary>
	public GameObject MessageTarget { get; set; }
	public bool UseSendMessage = true;
	public bool SendMessageToSelection = true;

	protected FingerEventDetector(string messageName) { MessageName = messageName; }

	internal void Report(FingerEvent e)
	{
		if (!UseSendMessage || string.IsNullOrEmpty(MessageName)) return;
		e.Detector = this;
		e.Name = MessageName;
		GameObject target = MessageTarget != null ? MessageTarget : gameObject;
		target.SendMessage(MessageName, e, SendMessageOptions.DontRequireReceiver);
		if (SendMessageToSelection && e.Selection != null && e.Selection != target)
			e.Selection.SendMessage(MessageName, e, SendMessageOptions.DontRequireReceiver);
	}
}

public class FingerDownDetector : FingerEventDetector
{
	public FingerDownDetector() : base("OnFingerDown") { }
}

public class FingerUpDetector : FingerEventDetector
{
	public FingerUpDetector() : base("OnFingerUp") { }
}

public class FingerHoverDetector : FingerEventDetector
{
	public FingerHoverDetector() : base("OnFingerHover") { }
}

/// <summary>Reports "OnFingerMove" with the phases of a finger's motion.</summary>
public class FingerMotionDetector : FingerEventDetector
{
	public FingerMotionDetector() : base("OnFingerMove") { }
}

/// <summary>Finds the object under a screen point for the recognizers; here the callers name it directly.</summary>
public class ScreenRaycaster : MonoBehaviour
{
	public float RayThickness = 0f;
}
