/*
 * Routes FingerGestures events from the required detectors to the room. While BatheUI.i exists,
 * finger down, move and up drive the bathing particles and sound. Otherwise events go to the
 * ItemBaseFG on the selected object, and drags with no item pan the HouseCamera. Drag state
 * (dragFingerIndex, dragObject, dragFg, bInDragCamera) is set when a drag starts and read by its
 * later phases. CheckEnable turns the component off if any detector is missing.
 */
using System;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(TapRecognizer))]
[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof(FingerHoverDetector))]
[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(DragRecognizer))]
public class RoomFG : YxBaseFG
{
	/// <summary>
	/// A far-off point used to mean "no position".
	/// </summary>
	private static Vector3 InvalidVector3 = Vector3.up * 10000000f;

	private GameObject gCurSelectGameObj;

	/// <summary>
	/// -1 means that no finger owns the current drag.
	/// </summary>
	public int dragFingerIndex = -1;

	private HouseCamera _houseCamera;

	public GameObject dragObject;

	public ItemBaseFG dragFg;

	private bool bInDragCamera;

	private Vector3 screenPosition = InvalidVector3;

	private Vector3 position = InvalidVector3;

	private float preMoveX;

	public HouseCamera houseCamera
	{
		get
		{
			// The camera is looked up on first use, so handlers that run before Start still get
			// it.
			if (_houseCamera == null)
			{
				_houseCamera = House.i.ActCamera.GetComponent<HouseCamera>();
			}
			return _houseCamera;
		}
	}

	private void Start()
	{
		m_MainCamera = House.i.ActCamera.GetComponent<Camera>();
		CheckEnable();
		// The base is given this delegate; when it is invoked it ends any drag held by
		// GlobalParameters.curDragShitController.
		uiStopUPDelegate = UIStopUP;
		_houseCamera = House.i.ActCamera.GetComponent<HouseCamera>();
	}

	private void UIStopUP(FingerEvent e)
	{
		if (GlobalParameters.curDragShitController != null)
		{
			GlobalParameters.curDragShitController.CallOnDragEnd();
		}
	}

	public override void CheckEnable()
	{
		// ScreenRaycaster is checked here but is not in the RequireComponent list, so it is not
		// added automatically.
		if (!GetComponent<ScreenRaycaster>() || !GetComponent<FingerUpDetector>() || !GetComponent<FingerDownDetector>() || !GetComponent<FingerMotionDetector>() || !GetComponent<FingerHoverDetector>() || !GetComponent<DragRecognizer>() || !GetComponent<TapRecognizer>())
		{
			DebugTool.LogWarning("缺少必须组件，无法启动");
			base.enabled = false;
		}
	}

	public override void OnFingerUpImpl(FingerUpEvent e)
	{
		base.OnFingerUpImpl(e);
		// While bathing, lifting the finger stops bathing and the spark and water emission, and
		// pauses the foam only while washing; the selection is not used.
		if (BatheUI.i != null)
		{
			if (BatheUI.i.isWash || BatheUI.i.isWater || BatheUI.i.isBrush)
			{
				BatheUI.i.StopBathe();
			}
			if (BatheUI.i.particleSpark.enableEmission)
			{
				BatheUI.i.particleSpark.enableEmission = false;
			}
			BatheUI.i.particleWater.emit = false;
			if (BatheUI.i.partcle.enableEmission && BatheUI.i.partcle.isPlaying && BatheUI.i.isWash)
			{
				BatheUI.i.partcle.Pause();
				BatheUI.i.partclePao.enableEmission = false;
			}
		}
		else
		{
			GameObject selection = e.Selection;
			if (selection != null)
			{
				ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
				if (component != null)
				{
					// An item that reports the event handled ends processing, and lifting over a
					// non-item object pulls the camera back into range.
					if (component.CallOnFingerUp())
					{
						return;
					}
				}
				else
				{
					houseCamera.RevertX();
					houseCamera.RevertY();
				}
			}
		}
	}

	public override void OnFingerDownImpl(FingerDownEvent e)
	{
		base.OnFingerDownImpl(e);
		if (BatheUI.i != null)
		{
			// Only water mode reacts. It moves the water to the finger, starts emission and loops
			// the flush sound; the return skips all item handling.
			if (BatheUI.i.isWater)
			{
				BatheUI.i.UpdateBathWaterPosition(e.Position);
				BatheUI.i.particleWater.emit = true;
				AudioFactory.i.StopSound();
				AudioFactory.i.PlaySound("Audio/Sound/flush", true);
			}
			return;
		}
		GameObject selection = e.Selection;
		if (selection != null)
		{
			ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
			if (component != null)
			{
				component.CallOnFingerDown(e);
			}
			// For a selection that is not gold or exp, a ray on the Obstacle layer finds gold and
			// exp pickups under the pointer, so one press also collects them. The ray uses
			// Input.mousePosition, not e.Position.
			if (!selection.CompareTag("gold") && !selection.CompareTag("exp"))
			{
				Ray ray = m_MainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit[] hits = Physics.RaycastAll(ray, 100000f, LayerTool.GetLayerId("Obstacle"));
				if (hits != null && hits.Length > 0)
				{
					for (int i = 0; i < hits.Length; i++)
					{
						if (hits[i].transform.gameObject.CompareTag("gold") || hits[i].transform.gameObject.CompareTag("exp"))
						{
							ItemBaseFG pickup = hits[i].collider.transform.GetComponent<ItemBaseFG>();
							if (null != pickup)
							{
								pickup.CallOnFingerDown(e);
							}
						}
					}
				}
			}
			if (e.Selection != null)
			{
				// DontRequireReceiver lets objects without an OnClick method ignore the message
				// without an error.
				e.Selection.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// With no selection, the object hit by a physics ray at the finger gets OnClick
			// instead.
			Ray ray = m_MainCamera.GetComponent<Camera>().ScreenPointToRay(e.Position);
			Physics.Raycast(ray, out RaycastHit hitInfo);
			if (hitInfo.transform == null)
			{
				return;
			}
			if (hitInfo.transform != null)
			{
				hitInfo.transform.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public override void OnFingerMoveImpl(FingerMotionEvent e)
	{
		base.OnFingerMoveImpl(e);
		if (BatheUI.i != null && BatheUI.i.isWater)
		{
			// A water drag starts emission and bathing on its first event, and every move
			// repositions the water.
			if (e.Phase == FingerMotionPhase.Started)
			{
				BatheUI.i.particleWater.emit = true;
				BatheUI.i.CallToBathe();
			}
			BatheUI.i.UpdateBathWaterPosition(e.Position);
			if (BatheUI.i.partcle.isPaused)
			{
				BatheUI.i.partcle.Play();
				// A paused foam system is restarted with zero emission and a 0.05 second lifetime.
				BatheUI.i.partcle.emissionRate = 0f;
				BatheUI.i.partcle.GetComponent<ParticleSystem>().startLifetime = 0.05f;
			}
			if (BatheUI.i.partcle.maxParticles > 0)
			{
				// Each move event lowers the foam cap by one, clamped to 0..200; for example, 200
				// falls to 150 after 50 moves.
				BatheUI.i.partcle.maxParticles--;
				BatheUI.i.partcle.maxParticles = Mathf.Clamp(BatheUI.i.partcle.maxParticles, 0, 200);
			}
			if (BatheUI.i.partclePao.isPlaying)
			{
				BatheUI.i.partclePao.enableEmission = false;
			}
		}
		GameObject selection = e.Selection;
		// Items get move events only when camera dragging is allowed or bathing is open, and only
		// if a ray within 5000 units hits something to give a world point.
		if ((CanDragCamera() || BatheUI.i != null) && selection != null)
		{
			ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
			if (component != null)
			{
				Ray ray = m_MainCamera.ScreenPointToRay(e.Position);
				RaycastHit hitInfo;
				if (Physics.Raycast(ray, out hitInfo, 5000f) && component.CallOnFingerMove(e, hitInfo.point))
				{
					return;
				}
			}
		}
	}

	public override void OnFingerHoverImpl(FingerHoverEvent e)
	{
		base.OnFingerHoverImpl(e);
		GameObject selection = e.Selection;
		if (selection != null)
		{
			ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
			if (component != null && component.CallOnFingerHover())
			{
				return;
			}
		}
	}

	public override void OnTapImpl(TapGesture gesture)
	{
		base.OnTapImpl(gesture);
		// In train mode, taps are not passed to items.
		if (!GlobalParameters.IsTrainMode)
		{
			GameObject selection = gesture.Selection;
			if (selection != null)
			{
				ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
				if (component != null && component.CallOnTap())
				{
					return;
				}
			}
		}
	}

	public override void OnDoubleTapImpl(TapGesture gesture)
	{
		base.OnDoubleTapImpl(gesture);
		GameObject selection = gesture.Selection;
		if (selection != null)
		{
			ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
			if (component != null && component.CallOnDoubleTap(GameTool.CovertToVector3(gesture, gesture.Selection.transform, m_MainCamera)))
			{
				return;
			}
		}
	}

	public override void OnDragImpl(DragGesture gesture)
	{
		base.OnDragImpl(gesture);
		// Training gestures are forwarded, and normal drag handling still follows.
		if (PracticeUI.i != null && PracticeUI.i.IsTrainGesture())
		{
			PracticeUI.i.OnDrag2(gesture);
		}
		FingerGestures.Finger finger = gesture.Fingers[0];
		GameObject selection = gesture.Selection;
		if (gesture.Phase == ContinuousGesturePhase.Started)
		{
			// Each drag starts as a camera drag owned by this finger; a selected item also becomes
			// dragFg.
			dragFingerIndex = finger.Index;
			bInDragCamera = true;
			if (selection == null)
			{
				return;
			}
			ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
			if (component == null)
			{
				return;
			}
			dragObject = selection;
			dragFg = component;
			dragFg.CallOnDragStart(gesture);
		}
		else if (gesture.Phase == ContinuousGesturePhase.Ended)
		{
			// An item drag is ended and cleared. Without one, the final delta still pans the
			// camera.
			if (dragFg != null)
			{
				screenPosition = InvalidVector3;
				dragFg.CallOnDragEnd();
				dragObject = null;
				dragFg = null;
				bInDragCamera = false;
			}
			else if (bInDragCamera && CanDragCamera())
			{
				float x = gesture.DeltaMove.x;
				float y = gesture.DeltaMove.y;
				// Deltas are divided by 3 and Y is inverted: a 30 pixel rightward drag gives
				// MoveX(10), and a 30 pixel upward drag gives MoveY(-10).
				houseCamera.MoveX(x / 3f);
				houseCamera.MoveY(-y / 3f);
			}
		}
		else
		{
			// Other fingers cannot move or end a drag they did not start.
			if (finger.Index != dragFingerIndex)
			{
				return;
			}
			if (gesture.Phase == ContinuousGesturePhase.Updated)
			{
				// A drag the item consumes stops here. Otherwise the camera pans even while an
				// item is held.
				if (dragFg != null && dragFg.CallOnDrag(gesture, GetWorldPos(gesture.Position)))
				{
					return;
				}
				if (bInDragCamera && CanDragCamera())
				{
					float x = gesture.DeltaMove.x;
					float y = gesture.DeltaMove.y;
					houseCamera.MoveX(x / 3f);
					houseCamera.MoveY(-y / 3f);
				}
			}
			else
			{
				// Any other phase drops the tracked finger and the item.
				dragFingerIndex = -1;
				dragObject = null;
				dragFg = null;
			}
		}
	}

	public override bool CanDragCamera()
	{
		return base.CanDragCamera() && House.i.mAbleDragCamera;
	}

	public override void OnSwipeImpl(SwipeGesture gesture)
	{
		base.OnSwipeImpl(gesture);
		GameObject selection = gesture.Selection;
		if (selection != null)
		{
			ItemBaseFG component = selection.GetComponent<ItemBaseFG>();
			if (component != null && component.CallOnSwipe(gesture))
			{
				return;
			}
		}
	}

	public Vector3 GetWorldPos(Vector3 screenPosition, Vector3 position)
	{
		// The pointer is taken at the given point's depth, then offset by the given position.
		return m_MainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z)) + position;
	}

	public Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = m_MainCamera.ScreenPointToRay(screenPos);
		// The ray distance is 650 × (1 − |w/2 − x| / w / 2). For example, with w = 1000 and x = 0
		// it is 650 × 0.75 = 487.5, and with x = 500 it is the full 650.
		return ray.GetPoint(650f * (1f - (Mathf.Abs(Constants.screenWidth / 2f - screenPos.x) / Constants.screenWidth / 2f)));
	}

	public override void OnCustomGestureImpl(PointCloudGesture gesture)
	{
		base.OnCustomGestureImpl(gesture);
		// The gesture is used only when the current pet is the player's own.
		if (PetAICtrl.i.CurrPetAI == null || PetAICtrl.i.CurrPetAI.mPetData == null || !PetAICtrl.i.CurrPetAI.mPetData.IsMy)
		{
			DebugTool.LogError("=================================================手势识别 数据不对");
			return;
		}
		if (PracticeUI.i == null)
		{
			// Opening the UI drops this gesture, so recognition waits for a later gesture.
			PracticeUI.OpenUI();
			DebugTool.LogError("=================================================PracticeUI 为空");
			return;
		}
		if (!PetAICtrl.i.CurrPetAI.mPetData.HasActiveGestureData && !GlobalParameters.IsTrainMode)
		{
			DebugTool.LogError("=================================================没有有效的手势数据 为空");
			return;
		}
		if (PracticeUI.i != null)
		{
			DebugTool.LogError("=================================================开始识别 data:" + PetAICtrl.i.CurrPetAI.mPetData);
			PracticeUI.i.OnCustomGesture2(gesture);
		}
	}
}
