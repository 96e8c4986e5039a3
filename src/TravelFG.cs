/*
 * Routes touch gestures in this scene to the ItemBaseFG component on the object each gesture
 * selects. Every handler first runs the base handler, then looks up ItemBaseFG on the selection
 * and forwards the event, adding a world point where the callee needs one. Drags keep state across
 * phases in dragObject, dragFg and dragFingerIndex: Started records the target and finger, Updated
 * forwards positions, and Ended notifies and clears. Awake disables the component when any
 * required detector or the ScreenRaycaster is absent.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;


[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(TapRecognizer))]
[RequireComponent(typeof(FingerHoverDetector))]
[RequireComponent(typeof(DragRecognizer))]
[RequireComponent(typeof(FingerDownDetector))]
/// <summary>
/// 手势校验
/// </summary>
public class TravelFG : YxBaseFG
{
	public GameObject dragObject;
	public ItemBaseFG dragFg;
	/// <summary>
	/// A value of -1 means no finger is being tracked for a drag.
	/// </summary>
	public int dragFingerIndex = -1;
    
    void Awake()
    {
         CheckEnable();
    }

    public override void CheckEnable()
    {
        // ScreenRaycaster is not among the RequireComponent attributes, so it is the part most
        // likely to be absent. Any gap disables this component and logs a warning.
        if (!GetComponent<ScreenRaycaster>()
            || !GetComponent<FingerUpDetector>()
            || !GetComponent<FingerDownDetector>()
            || !GetComponent<FingerMotionDetector>()
            || !GetComponent<FingerHoverDetector>()
            || !GetComponent<DragRecognizer>()
            || !GetComponent<TapRecognizer>()
            )
        {
            DebugTool.LogWarning("缺少必须组件，无法启动");
            enabled = false;
            return;
        }
    }
  
    public override void OnFingerUpImpl(FingerUpEvent e)
    {
        base.OnFingerUpImpl(e);
        GameObject go = e.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                bool handled = fg.CallOnFingerUp();
                if (handled)
                {
                    return;
                }
            }
        }
    }

    public override void OnFingerDownImpl(FingerDownEvent e)
    {
        base.OnFingerDownImpl(e);
        GameObject go = e.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                bool handled = fg.CallOnFingerDown(e);
                if (handled)
                {
                    return;
                }
            }
        }
    }
    public override void OnFingerMoveImpl(FingerMotionEvent e)
    {
        base.OnFingerMoveImpl(e);
        GameObject go = e.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                // The forwarded point is where a ray from m_MainCamera first hits any collider
                // within 5000 units, which need not be the selected object. On a miss, only a
                // warning is logged.
                Ray tmpRay = m_MainCamera.ScreenPointToRay(e.Position);
                RaycastHit hit;
                if (Physics.Raycast(tmpRay, out hit, 5000))
                {
                    bool handled = fg.CallOnFingerMove(e, hit.point);
                    if (handled)
                    {
                        return;
                    }
                }
                else
                {
                    DebugTool.LogWarning("Hit nothing!!!");
                }
            }
        }
    }
    public override void OnFingerHoverImpl(FingerHoverEvent e)
    {
        base.OnFingerHoverImpl(e);

        GameObject go = e.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                bool handled = fg.CallOnFingerHover();
                if (handled)
                {
                    return;
                }
            }
        }
    }

    public override void OnTapImpl(TapGesture gesture)
    {
        base.OnTapImpl(gesture);
        GameObject go = gesture.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                bool handled = fg.CallOnTap();
                if (handled)
                {
                    return;
                }
            }
        }
    }

    public override void OnDoubleTapImpl(TapGesture gesture)
    {
        base.OnDoubleTapImpl(gesture);
        GameObject go = gesture.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                // The tap is converted to a 3D point relative to the selected object's transform
                // through GameTool.CovertToVector3.
                bool handled = fg.CallOnDoubleTap(GameTool.CovertToVector3(gesture,gesture.Selection.transform,m_MainCamera));
                if (handled)
                {
                    return;
                }
            }
        }
    }

    public override void OnDragImpl(DragGesture gesture)
    {
        base.OnDragImpl(gesture);
        // Only the first finger of the gesture is tracked, and its Index identifies the drag.
        FingerGestures.Finger finger = gesture.Fingers[0];
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            GameObject go = gesture.Selection;
            if (go == null)
            {
                // A Started drag on an object without ItemBaseFG returns here and leaves any
                // earlier drag state as it was.
                return;
            }
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg == null)
            {
                return;
            }
            dragObject = go;
            dragFg = fg;
            dragFg.CallOnDragStart(gesture);
            dragFingerIndex = finger.Index;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            // Ended does not compare the finger index, and it leaves dragFingerIndex set. The next
            // Started drag overwrites it.
            if (dragFg != null)
            {
                dragFg.CallOnDragEnd();
                dragObject = null;
                dragFg = null;
            }
        }
        else if (finger.Index == dragFingerIndex)
        {
            if (gesture.Phase == ContinuousGesturePhase.Updated || gesture.Phase == ContinuousGesturePhase.Started)
            {
                if (dragFg != null)
                {
                    bool handled = dragFg.CallOnDrag(gesture, GetWorldPos(gesture.Position));
                    if (handled)
                    {
                        return;
                    }
                }
            }
            else
            {
                // Any phase other than Started, Updated or Ended clears all drag state without
                // calling CallOnDragEnd.
                dragFingerIndex = -1;
                dragObject = null;
                dragFg = null;
            }
        }
    }

    public override void OnSwipeImpl(SwipeGesture gesture)
    {
        base.OnSwipeImpl(gesture);
        GameObject go = gesture.Selection;
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                bool handled = fg.CallOnSwipe(gesture);
                if (handled)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Intersects the camera ray with the plane z = 0 using Camera.main, not m_MainCamera. For
    /// example, an origin at z = -10 with direction z = 1 gives t = 10 and a point at z = 0. A ray
    /// parallel to that plane has direction.z 0, so t is not finite.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        var ray = Camera.main.ScreenPointToRay(screenPos);
        var t = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(t); 
    }
}
