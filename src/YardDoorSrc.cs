/*
 * Opens the yard door when it is dragged leftward in the lobby. A TweenRotation swings the door
 * from 0 to 90 degrees about Y. When the forward swing finishes, House.i.CallBackOpenYardDoor
 * receives isManual and the tween plays in reverse to close the door. The end of the reverse swing
 * is ignored.
 */
using AnimationOrTween;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class YardDoorSrc : ItemBaseFG
{
	public TweenRotation yardRoomDoorTweenRot;

	private bool isManual;

	private void Awake()
	{
		if (null == yardRoomDoorTweenRot)
		{
			yardRoomDoorTweenRot = base.gameObject.AddComponent<TweenRotation>();
		}
		yardRoomDoorTweenRot.from = Vector3.zero;
		yardRoomDoorTweenRot.to = Vector3.up * 90f;
		yardRoomDoorTweenRot.eventReceiver = base.gameObject;
		yardRoomDoorTweenRot.callWhenFinished = "OnTweenFinish";
		yardRoomDoorTweenRot.enabled = false;
	}

	public override bool CallOnDrag(DragGesture gesture, Vector3 position)
	{
		// Returns true, consuming the drag, while the door is moving, outside the lobby, and for
		// left drags even when a guide, train mode or painting blocks opening. Other drags return
		// false, as do all drags while bathing is open.
		if (!yardRoomDoorTweenRot.enabled && GlobalParameters.CurLocation == Location.Lobby)
		{
			if (BatheUI.i != null)
			{
				return false;
			}
			switch (FingerGestures.GetSwipeDirection(gesture.TotalMove, 1f))
			{
			case FingerGestures.SwipeDirection.Left:
			case FingerGestures.SwipeDirection.UpperLeftDiagonal:
			case FingerGestures.SwipeDirection.LowerLeftDiagonal:
				if (!UserGuideMgr.i.IsGuideGoing && !GlobalParameters.IsTrainMode && !GameHelper.GetPaintMgr().isInPaintState)
				{
					DoOpenYard(isManual: true);
				}
				break;
			default:
				return false;
			}
		}
		return true;
	}

	public void DoOpenYard(bool isManual)
	{
		this.isManual = isManual;
		Vector3 to = yardRoomDoorTweenRot.to;
		// Y is reset to 90 so the swing always goes to 90 degrees.
		yardRoomDoorTweenRot.to = new Vector3(to.x, 90f, to.z);
		yardRoomDoorTweenRot.PlayForward();
		AudioFactory.i.PlaySound("Audio/Sound/open_door", false);
	}

	private void OnTweenFinish()
	{
		if (yardRoomDoorTweenRot.direction != Direction.Reverse)
		{
			if (House.i != null)
			{
				House.i.CallBackOpenYardDoor(isManual);
				yardRoomDoorTweenRot.PlayReverse();
			}
		}
	}
}
