using UnityEngine;

/// <summary>
/// A scene object that takes gestures (placed items, toys, the yard door, find coins...): the place's
/// gestures (YxBaseFG) call these on the object under the finger. Each returns whether the object
/// took the gesture, so that the place does nothing more with it; here none is taken.
/// </summary>
public class ItemBaseFG : MonoBehaviour
{
	/// <summary>
	/// The kind of the object.
	/// </summary>
	public virtual string GetKey()
	{
		return string.Empty;
	}

	public virtual bool CallOnTap()
	{
		return false;
	}

	public virtual bool CallOnDoubleTap(Vector3 position)
	{
		return false;
	}

	public virtual bool CallOnDragStart(DragGesture gesture)
	{
		return false;
	}

	public virtual bool CallOnDrag(DragGesture gesture, Vector3 position)
	{
		return false;
	}

	public virtual bool CallOnDragEnd()
	{
		return false;
	}

	public virtual bool CallOnSwipe(SwipeGesture gesture)
	{
		return false;
	}

	public virtual bool CallOnFingerDown(FingerDownEvent e)
	{
		return false;
	}

	public virtual bool CallOnFingerUp()
	{
		return false;
	}

	public virtual bool CallOnFingerHover()
	{
		return false;
	}

	public virtual bool CallOnFingerMove(FingerMotionEvent e, Vector3 position)
	{
		return false;
	}
}
