/*
 * Turns finger gestures in the park into item actions, camera moves and pet interactions. A drag
 * goes to the ItemBaseFG under the finger if there is one; otherwise it pans the ParkCamera, with
 * screen x driving camera X and screen y driving camera Z. A tap on a dog either forwards to the
 * player's own pet or opens the player-info and interaction screens for another player's pet;
 * other taps go to an ItemBaseFG or an OnClick message. Finger up sends OnDrop to the touched
 * object and rechecks camera X; pinching zooms the field of view and rescales the Z limit and
 * background depth.
 */
using Com.Zalsafen.Common.Const;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

[RequireComponent(typeof(TapRecognizer))]
[RequireComponent(typeof(DragRecognizer))]
[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(FingerHoverDetector))]
[RequireComponent(typeof(PinchRecognizer))]
[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof(FingerMotionDetector))]
/**公园相关的手势操作管理器**/
public class ParkFG : YxBaseFG
{
	[SerializeField]
	private Camera OrthographicCamera;

	GameObject gCurSelectGameObj = null;

	private Park parkIns;
	public int dragFingerIndex = -1;

	public GameObject dragObject;
	public ItemBaseFG dragFg;

	private bool bInDragCamera = false;

	float preMoveX;

	void Start()
	{
		parkIns = NGUITools.FindInParents<Park>(gameObject);
		m_MainCamera = parkIns.parkCamera;
		CheckEnable ();
	}

	public override void CheckEnable()
	{
		// Disables the handler unless a ScreenRaycaster and the six listed finger and gesture
		// components are all present.
		if(!(GetComponent<ScreenRaycaster>()
			&& GetComponent<FingerUpDetector> ()
			&& GetComponent<FingerDownDetector> ()
			&& GetComponent<FingerMotionDetector> ()
			&& GetComponent<FingerHoverDetector> ()
			&& GetComponent<DragRecognizer> ()
			&& GetComponent<TapRecognizer> ()))
		{
			DebugTool.LogWarning("缺少必须组件，无法启动");
			enabled = false;
		}
	}

	public override void OnDragImpl(DragGesture gesture)
	{
		base.OnDragImpl(gesture);

		var finger = gesture.Fingers[0];
		GameObject go = gesture.Selection;
		// Started records the finger and arms camera dragging even over empty space; an ItemBaseFG
		// on the selection becomes the drag target.
		if (gesture.Phase == ContinuousGesturePhase.Started) {
			dragFingerIndex = finger.Index;
			bInDragCamera = true;
			if (go == null) {
				return;
			}
			ItemBaseFG itemFg = go.GetComponent<ItemBaseFG> ();
			if (itemFg == null) {
				return;
			}
			dragObject = go;
			dragFg = itemFg;		
			dragFg.CallOnDragStart (gesture);				
		} else if (gesture.Phase == ContinuousGesturePhase.Ended) {
			if (dragFg != null) {
				dragFg.CallOnDragEnd ();
				dragObject = null;
				dragFg = null;
				bInDragCamera = false;
			} else if (bInDragCamera && CanDragCamera ()) {
                m_MainCamera.GetComponent<ParkCamera>().MoveX(gesture.DeltaMove.x / 3f);
				m_MainCamera.GetComponent<ParkCamera>().MoveZ(gesture.DeltaMove.y / 3f);
			}
		}else {
            // Only the finger that began the drag is followed; phases other than Updated clear the
            // drag state.
            if (finger.Index == dragFingerIndex) {
                if (gesture.Phase == ContinuousGesturePhase.Updated) {
                    DebugTool.LogWarning("===========================================================" + "gesture.DeltaMove.x:" + gesture.DeltaMove.x + ",y:" + gesture.DeltaMove.y);
                    if (dragFg != null) {
                        // If the item returns true, it takes the move; otherwise the camera pans,
                        // e.g. DeltaMove (30, -12) adds 15 to the X target and -4 to the Z target.
                        bool isDrag = dragFg.CallOnDrag (gesture, GetWorldPos (gesture.Position));
                        if (isDrag)
                            return;
                    }
                    if (bInDragCamera && CanDragCamera ()) {
                        m_MainCamera.GetComponent<ParkCamera> ().MoveX (gesture.DeltaMove.x / 2f);
                        m_MainCamera.GetComponent<ParkCamera> ().MoveZ (gesture.DeltaMove.y / 3f);
                    }
                
                } else {
                    dragFingerIndex = -1;
                    dragObject = null;
                    dragFg = null;
                }     
            }
        }
	}

	public Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = m_MainCamera.ScreenPointToRay (screenPos);
		// The distance along the ray is 650 at the horizontal centre and falls toward the edges:
		// with screenWidth 1280 and x 0, the ratio is 640 / 1280 / 2 = 0.25, giving 487.5.
		float distance = 650 * (1 - Mathf.Abs (Constants.screenWidth / 2f - screenPos.x) / Constants.screenWidth / 2f);
		return ray.GetPoint (distance);
	}

	public override void OnFingerDownImpl(FingerDownEvent e)
	{
		base.OnFingerDownImpl(e);
		// The gesture's selection wins; otherwise a physics raycast picks the object, and when
		// neither hits, the previous selection stays.
		if (e.Selection != null)
			gCurSelectGameObj = e.Selection;
		else
		{
			RaycastHit hit;

			Ray ray = m_MainCamera.GetComponent<Camera>().ScreenPointToRay(e.Position);
			bool isCollider = Physics.Raycast(ray, out hit);
			
			if (isCollider && hit.transform != null)
			{
				gCurSelectGameObj = hit.transform.gameObject;
			}
		}
	}

	public override void OnTapImpl(TapGesture e)
	{
		base.OnTapImpl(e);

		Ray ray = m_MainCamera.ScreenPointToRay(e.Position);

		RaycastHit tapresult;
		Physics.Raycast(ray, out tapresult);

		if (tapresult.transform == null)
			return;
		
		gCurSelectGameObj = tapresult.transform.gameObject;
		Vector3 hitPoint = tapresult.point;
		// A dog hit is resolved to the nearest dog-tagged parent that carries NNPetAI; other hits
		// use the gesture's own selection.
		if (tapresult.transform.CompareTag("dog")) {
			//点击到狗，弹出窗口
			GameObject tapDog = GameUtils.FindParentByTag(tapresult.transform.gameObject, "dog");
			NNPetAI petAI = tapDog.GetComponent<NNPetAI>();
			
			if(petAI == null)
				return;

			if (petAI.mPetData.IsMy)
			{
				//我的宠物，允许点击出菜单
				//可能推荐出主题活动的时候，不能做任何操作
				if (ParkMgr.i.CheckBusyAndHint (UserMgr.i.MyUserId)) {
					return;
				}
				PetAICtrl.i.CurrPetAI = petAI;
				ItemBaseFG itemFg = tapresult.transform.GetComponent<ItemBaseFG>();
				if(itemFg!=null)
				{
					bool isTap = itemFg.CallOnTap();
					if(isTap)
						return;
				}
			}
			else
			{
				// The other player's pet the player deals with (the busy check's log reads it).
				PetAICtrl.i.OtherPetAI = petAI;
				//打开玩家信息
				UserData userData = Park.ins.GetUserData(petAI.mPetData.userId.ToString());
				// The player-info UI opens before the busy, mode and block checks, so it shows
				// even when the interaction is refused.
				ParkUserPropUI.OpenUI(userData);

				if (ParkMgr.i.CheckBusyAndHint (UserMgr.i.MyUserId) 
				    || ParkMgr.i.CheckBusyAndHint (petAI.mPetData.userId)) {
					DebugTool.LogError("===================================处于忙的状态userid:" + ParkMgr.i.IsBusy (UserMgr.i.MyUserId)
					                   + ", otherUserId:" + PetAICtrl.i.OtherPetAI.mPetData.userId.ToString () + ParkMgr.i.IsBusy (PetAICtrl.i.OtherPetAI.mPetData.userId));
					return;
				}

				if (GlobalParameters.IsInterMode)
				{
					//在被邀请的状态，PK邀请无效，直接返回
					return;
				}

				// Blocks are checked both ways, first the player blocking the other and then the
				// other blocking the player, each with its own alert.
				if (ParkMgr.i.IsMyBlock (petAI.mPetData.userId)) {
					TipMgr.i.Alert(string.Format(LocalLang.FORBID_HINT, Park.ins.GetUserData(petAI.mPetData.userId.ToString()).m_NickName));
					return;
				}
				if(ParkMgr.i.IsOtherBlock(petAI.mPetData.userId))
				{
					TipMgr.i.Alert(string.Format(LocalLang.FORBIDED_HINT, Park.ins.GetUserData(petAI.mPetData.userId.ToString()).m_NickName));
					return;
				}

				//被邀请方保存该petAI
				PetAICtrl.i.CurrPetAI = petAI;
				//进入PK界面
				ParkInterUI.petData = petAI.mPetData;
				//自己的petai确保一定有是正确的
				PetAICtrl.i.MyPetAI = Park.ins.GetUserDogAi(UserMgr.i.strMyUserId);
				InterUI.Open(Park.ins.GetUserDogAi(UserMgr.i.strMyUserId), petAI, true);
			}
		} else {
			GameObject go = e.Selection;
			if (go != null) {
				ItemBaseFG itemFg = go.GetComponent<ItemBaseFG>();

				if(itemFg!=null)
				{
					bool isTap = itemFg.CallOnTap();
					if(isTap)
						return;
				}
				else
				{
					// Without an ItemBaseFG, the raycast-hit object gets OnClick with the world
					// hit point.
					gCurSelectGameObj.SendMessage("OnClick", hitPoint, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public override void OnFingerHoverImpl(FingerHoverEvent e)
	{
		GameObject go = e.Selection;
		if (go != null) {
			ItemBaseFG itemFg = go.GetComponent<ItemBaseFG>();
			if(itemFg!=null)
			{
				bool isHover = itemFg.CallOnFingerHover();
				if(isHover)
					return;
			}
		}
	}

	private void UIObjLoaded(string path, string name, object obj, object param)
	{
		// Expects param as an object[] holding the container Transform and the new name; the
		// loaded object is placed beside the container under its parent, at unit scale.
		object[] args = param as object[];
		Transform container = args[0] as Transform;
		string wrapperName = args[1] as string;

		GameObject uiObj = obj as GameObject;
		uiObj.transform.parent = container.parent;
		uiObj.transform.localScale = Vector3.one;
		uiObj.name = wrapperName;
	}

	public override void OnFingerUpImpl(FingerUpEvent e)
	{
		base.OnFingerUpImpl(e);

		if (gCurSelectGameObj != null)
		{
			gCurSelectGameObj.SendMessage("OnDrop", SendMessageOptions.DontRequireReceiver);
		}
		
		gCurSelectGameObj = null;

		m_MainCamera.GetComponent<ParkCamera>().RevertX();
	}

	public override void OnDoubleTapImpl(TapGesture gesture)
	{
		base.OnDoubleTapImpl(gesture);
		DebugTool.Log ("Double Tap");
		if (gesture.Selection != null && gesture.Selection.GetComponent<ItemBaseFG>() != null) {
			gesture.Selection.GetComponent<ItemBaseFG>().CallOnDoubleTap(GameTool.CovertToVector3(gesture, gesture.Selection.transform, m_MainCamera));
		}
	}

	public override void OnCustomGestureImpl(PointCloudGesture gesture)
	{
		base.OnCustomGestureImpl(gesture);
	}

	public override void OnPinchImpl(PinchGesture gesture)
	{
		ContinuousGesturePhase phase = gesture.Phase;
		if(phase == ContinuousGesturePhase.Updated)
		{
			// Delta is scaled by pixel density so that 1280 density-independent units span the 9
			// to 32 degree range; e.g. Delta 128 at density 1 lowers the field of view by 2.3.
			float changeAmount = -gesture.Delta / NGUIText.pixelDensity * (32f - 9f) / 1280f;
			m_MainCamera.fieldOfView = Mathf.Clamp(m_MainCamera.fieldOfView + changeAmount, 9f, 32f);
		
			// percent is 0 at 9 degrees and 1 at 32. At 32 with aspect 1.5, maxZ is 1300 - 445 ×
			// 1.5 = 632.5, clamped to 855; at 9 it is 1300, so narrower views allow more Z, and
			// the background moves from -2000 at 9 degrees to -2474 at 32.
			float percent = (m_MainCamera.fieldOfView - 9f) / (32f - 9f);
			float maxZ = ParkCamera.Z_MAX_MAX - (ParkCamera.Z_MAX_MAX - ParkCamera.Z_MAX_MIN) * percent * m_MainCamera.aspect 
				* (1f + Mathf.Sin((32f - m_MainCamera.fieldOfView) * Mathf.Deg2Rad));
			float localZ = -2000f-474f * percent;
			localZ = Mathf.Clamp(localZ, -2474f,-2000f);
			DebugTool.LogError("=========================================缩放完毕 field:" + m_MainCamera.fieldOfView + ", maxZ:" 
			                   + maxZ + ", localZ:" + localZ + ", m_MainCamera.aspect:" + m_MainCamera.aspect
			                   + ", percent:" + percent + ", delta:" + gesture.Delta + ", Mathf.Deg2Rad:" + Mathf.Deg2Rad);
			m_MainCamera.GetComponent<ParkCamera>().maxZ = Mathf.Clamp(maxZ, ParkCamera.Z_MAX_MIN, ParkCamera.Z_MAX_MAX);
			parkIns.goBackGround.transform.localPosition = new Vector3(parkIns.goBackGround.transform.localPosition.x, 
			                                                           parkIns.goBackGround.transform.localPosition.y, localZ);
		}
	}
}
