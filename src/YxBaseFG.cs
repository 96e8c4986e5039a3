using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The gestures of a place (RoomFG, ParkFG, TravelFG): the FingerGestures recognizers and detectors
/// on its object report their messages here (OnTap, OnDoubleTap, OnDrag, OnSwipe, OnPinch,
/// OnCustomGesture, OnFingerDown/Up/Hover/Move), and each is handed to its ...Impl method, which
/// the place routes to the items, pets and camera. A disabled component takes no gesture.
/// </summary>
public class YxBaseFG : MonoBehaviour
{
	public delegate void UIStopUPDelegate(FingerEvent e);

	/// <summary>
	/// The camera the place's rays are cast from; the main camera until the place sets its own.
	/// </summary>
	[System.NonSerialized]
	public Camera m_MainCamera;

	/// <summary>
	/// Told when a finger is lifted over the UI, where the place's items get no finger up.
	/// </summary>
	protected UIStopUPDelegate uiStopUPDelegate;

	private void OnEnable()
	{
		if (m_MainCamera == null)
		{
			m_MainCamera = Camera.main;
		}
		// A double tap is reported by a tap recognizer that waits for two taps.
		bool hasDoubleTap = false;
		foreach (TapRecognizer recognizer in GetComponents<TapRecognizer>())
		{
			if (recognizer.RequiredTaps == 2)
			{
				hasDoubleTap = true;
			}
		}
		if (!hasDoubleTap && GetComponent<TapRecognizer>() != null)
		{
			TapRecognizer doubleTap = gameObject.AddComponent<TapRecognizer>();
			doubleTap.RequiredTaps = 2;
			doubleTap.EventMessageName = "OnDoubleTap";
		}
	}

	/// <summary>
	/// Turns the component off when a recognizer or detector it needs is missing.
	/// </summary>
	public virtual void CheckEnable()
	{
	}

	/// <summary>
	/// Whether a drag on the place may move its camera.
	/// </summary>
	public virtual bool CanDragCamera()
	{
		return enabled;
	}

	private void OnTap(TapGesture gesture)
	{
		if (enabled)
		{
			OnTapImpl(gesture);
		}
	}

	private void OnDoubleTap(TapGesture gesture)
	{
		if (enabled)
		{
			OnDoubleTapImpl(gesture);
		}
	}

	private void OnDrag(DragGesture gesture)
	{
		if (enabled)
		{
			OnDragImpl(gesture);
		}
	}

	private void OnSwipe(SwipeGesture gesture)
	{
		if (enabled)
		{
			OnSwipeImpl(gesture);
		}
	}

	private void OnPinch(PinchGesture gesture)
	{
		if (enabled)
		{
			OnPinchImpl(gesture);
		}
	}

	private void OnCustomGesture(PointCloudGesture gesture)
	{
		if (enabled)
		{
			OnCustomGestureImpl(gesture);
		}
	}

	private void OnFingerDown(FingerDownEvent e)
	{
		if (enabled)
		{
			OnFingerDownImpl(e);
		}
	}

	private void OnFingerUp(FingerUpEvent e)
	{
		if (enabled)
		{
			OnFingerUpImpl(e);
		}
	}

	private void OnFingerHover(FingerHoverEvent e)
	{
		if (enabled)
		{
			OnFingerHoverImpl(e);
		}
	}

	private void OnFingerMove(FingerMotionEvent e)
	{
		if (enabled)
		{
			OnFingerMoveImpl(e);
		}
	}

	public virtual void OnTapImpl(TapGesture gesture)
	{
	}

	public virtual void OnDoubleTapImpl(TapGesture gesture)
	{
	}

	public virtual void OnDragImpl(DragGesture gesture)
	{
	}

	public virtual void OnSwipeImpl(SwipeGesture gesture)
	{
	}

	public virtual void OnPinchImpl(PinchGesture gesture)
	{
	}

	public virtual void OnCustomGestureImpl(PointCloudGesture gesture)
	{
	}

	public virtual void OnFingerDownImpl(FingerDownEvent e)
	{
	}

	/// <summary>
	/// A finger lifted over the UI (an object on the UI layer) is told to uiStopUPDelegate.
	/// </summary>
	public virtual void OnFingerUpImpl(FingerUpEvent e)
	{
		if (uiStopUPDelegate != null && e.Selection != null && e.Selection.layer == LayerTool.GetLayerId("UI"))
		{
			uiStopUPDelegate(e);
		}
	}

	public virtual void OnFingerHoverImpl(FingerHoverEvent e)
	{
	}

	public virtual void OnFingerMoveImpl(FingerMotionEvent e)
	{
	}
}
