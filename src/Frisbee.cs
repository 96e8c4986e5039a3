/*
 * Lets the player drag a frisbee and release it into a curved, tween-driven flight that the
 * current pet chases and catches. While dragged it follows the finger, and releasing it calls
 * ThrowFrisbee. InitHash samples 40 points from a Bezier, and MoveTarget chains iTween moves
 * through them via the oncomplete callback. Each frame Update keeps a shadow under the frisbee,
 * stops it at y 0, spins it and checks its distance to the pet's mouth. When it is close, EndJump
 * parents it to the pet and runs the pet to the screen centre, and ReleaseFrisbeeAnim then drops
 * it. The flags fly, isPlayEnd and isInPetMouse are shared across these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Frisbee : ItemBase
{
	private Vector3 startPosition = Vector3.zero; // 飞碟起始位置
	private Vector3 randomPosition = Vector3.zero; // 飞碟途径的随机点
	private Vector3 destiPosition = Vector3.zero; // 飞碟的终点位置
	private Bezier myBezier; // 贝塞尔曲线处理对象
	private List<Vector3> nodes = new List<Vector3>(); // 移动路径点
	private int nodeIndex = 0; // 路径点的索引
    /// <summary>
    /// One iTween argument table serves every segment: InitHash fills it and MoveTarget only
    /// replaces its "position" entry.
    /// </summary>
    private Hashtable args = new Hashtable();
    private bool isSelfRotate = false; // 是否进行自转
    private Vector3 fallingSpeed = Vector3.zero; // 下落速度
    private float fallingAmount = 25f; // 下落的倍数
    private float rotateSpeed = 1500f; // 旋转速度
    private bool rotateFlag = false; // 旋转方向
	/// <summary>
	/// Pointer screen position at release. ComputeAngle reads it to decide which way the path
	/// bends.
	/// </summary>
	private Vector2 throwPosition = Vector2.zero;
    private bool fly = false; // 飞碟动画是否已经开始
	/// <summary>
	/// Set on a catch. It stops further tween chaining and the per-frame pet distance check, and
	/// ThrowFrisbee clears it.
	/// </summary>
	private bool isPlayEnd;
	/// <summary>
	/// Loaded once in Start as a sibling under the frisbee's parent, so it neither spins nor rises
	/// with it. OnDestroy removes it.
	/// </summary>
	private Transform shadowTrans;
	private float shadowY = 0.1f;
	/// <summary>
	/// Seconds since the flight sound last played; it repeats once more than 2 s have passed.
	/// </summary>
	private float timer;
	/// <summary>
	/// True from CatchFrisbee until ReleaseFrisbee. In that window any finger down or drag releases
	/// the frisbee instead of moving it.
	/// </summary>
	private bool isInPetMouse;

    void Start()
	{
		if(shadowTrans == null)
		{
			shadowTrans = Com.Zalsafen.Common.Tool.UnityTools.GetResources<GameObject>("ItemRes/Other/shadow").transform;
			shadowTrans.parent = this.transform.parent;
			Vector3 pos = transform.localPosition;
			// The yard uses a shadow height of 0.3 instead of 0.1.
			if(GlobalParameters.CurLocation == Location.Yard)
			{
				shadowY = 0.3f;
			}
			pos.y = shadowY;
			shadowTrans.localPosition = pos;
			shadowTrans.localScale = Vector3.one * 0.7f;
		}
	}
	
	void OnDestroy()
	{
		if(null != shadowTrans) GameObject.Destroy(shadowTrans.gameObject);
	}

	/// <summary>
	/// Pet captured by PetFollowFrisbee at throw time. While it is null, no catch check runs.
	/// </summary>
	private NNPetAI petAi;
	private Vector3 pos = Vector3.zero;

	void Update()
	{
		if(shadowTrans != null)
		{
			pos = transform.localPosition;
			pos.y = shadowY;
			shadowTrans.localPosition = pos;
		}
		// 判断碰撞地面
		if(!isDraged || fly)
		{
			// When not held, or while flying, the frisbee is kept from going below world y 0, and
			// touching that floor mid-flight ends the flight.
			if(transform.position.y < 0.0f)
			{
				pos = transform.position;
				pos.y = 0f;
				transform.position = pos;
				if(fly) EndFly();
			}
		}
		// 飞碟执行飞行过程中 若自转动作启动 则需不断自转
		if (true == fly)
		{
			// 飞碟自转
			if (true == isSelfRotate)
			{
				transform.Rotate(Vector3.up, (rotateFlag == true ? 1 : -1) * Time.smoothDeltaTime * rotateSpeed, Space.Self);
			}
				
			if (false == isPlayEnd && petAi != null)
			{
				// Runs only during flight, before a catch and with a pet set.
				CheckPetPosition();
			}
			
            timer += Time.deltaTime;
            if (timer > 2)
            {
                timer = 0;
                AudioFactory.i.PlaySound("Audio/Sound/frisbee_fly");
            }
		}
	}
    public override bool CallOnDragStart(DragGesture gesture)
    {
        // Starting a drag while the pet holds the frisbee releases it and consumes the gesture.
        if (isInPetMouse)
        {
            ReleaseFrisbeeAnim(null);
            return true;
        }
        return base.CallOnDragStart(gesture);
    }
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        if (fly)
        {
            return true;
        }
        if (isInPetMouse)
        {
            ReleaseFrisbeeAnim(null);
            return true;
        }
        // Marks that a real drag happened, so CallOnDragEnd throws only after the frisbee was
        // actually moved.
        isDraged = true;
        UpdatePosition(gesture);
        if (UIParent.GetUI<MenuUI>() == null) return true;
		// Over the menu's main button the "on" sprite is shown, since dropping there recovers the
		// item; elsewhere the normal sprite is restored.
		if (GetCurrentHitUIObj () != null && GetCurrentHitUIObj () == UIParent.GetUI<MenuUI> ().mainBtnTf.gameObject)
			UIParent.GetUI<MenuUI> ().ChangeMainSpriteToMainOn ();
        else
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        return true;
    }
    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        if (isInPetMouse)
        {
            ReleaseFrisbeeAnim(null);
            return true;
        }
        return base.CallOnFingerDown(e);
    }

    public override bool CallOnDragEnd()
	{
        if (fly)
        {
            return true;
        }
        // A drop onto the menu UI recovers the item through ItemManager instead of throwing it.
        if (UICamera.Raycast(Input.mousePosition))
        {
            if (UIParent.GetUI<MenuUI>() != null && UICamera.lastHit.transform == UIParent.GetUI<MenuUI>().transform)
            {
                ItemManager.RecoverItem(mData);
                UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
                return true;
            }
        }
        if (UIParent.GetUI<MenuUI>() != null)
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
		if (isDraged)
		{
			isDraged = false;
			ThrowFrisbee();
		}
        return true;
	}

    /// <summary>
    /// 投掷飞碟 初始换各个属性
    /// </summary>
    public void ThrowFrisbee()
    {
		Debug.Log ("ThrowFrisbee!");
        // Must be captured before InitHash, because ComputeAngle reads it.
        throwPosition = Input.mousePosition;
        // Physics is switched off so the tweens alone drive the flight; MoveTarget makes the body
        // non-kinematic again on the last node.
        GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = true;
        isPlayEnd = false;
        InitHash();

        fly = true;
        isPlayEnd = false;
        isInPetMouse = false;

        // Unless the pet is in yard play mode, its eating and drinking are ended before it starts
        // the chase.
        if (PetAICtrl.i.CurrPetAI != null && !PetAICtrl.i.CurrPetAI.IsPlayInYard)
        {
            PetAICtrl.i.CurrPetAI.EndEat();
            PetAICtrl.i.CurrPetAI.EndDrink();
        }

        AudioFactory.i.PlaySound("Audio/Sound/frisbee_start");

        // 宠物开始移动
        PetFollowFrisbee();
    }

    /// <summary>
    /// 根据投掷的位置计算角度
    /// </summary>
    private float ComputeAngle()
    {
        Vector2 bottomCentre = new Vector2(Com.Zalsafen.Common.Const.Constants.screenWidth / 2f, 0);
        // Angle of the release point from the bottom centre of the screen, in degrees; Atan folds left
        // and right into one sign, and a release exactly at the centre column divides by zero.
        return Mathf.Atan((throwPosition.y - bottomCentre.y) / (throwPosition.x - bottomCentre.x)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 初始化飞碟起始、目标点以及过渡点的位置
    /// </summary>
    private void InitHash()
    {
        // 初始化曲线行走路径
        args.Clear();
        nodes.Clear();
        nodeIndex = 0;
		isSelfRotate = true;

		// The frisbee is tilted 30 degrees about x for the flight. EndFly resets the tilt.
		transform.localEulerAngles = new Vector3(30.0f, 0f, 0.0f);
		startPosition = transform.position;

        // 终点坐标 x 随机偏移 [-100, 100] y = 0.0 z 随机 [-1300, -1100]
        int rx = UnityEngine.Random.Range(-100, 100);
        int ry = UnityEngine.Random.Range(95, 100);
        int rz = UnityEngine.Random.Range(-1300, -1350);

        destiPosition = new Vector3(transform.position.x + rx, 0.0f, UnityEngine.Random.Range(-1300, -1100));

        // The bend control point starts at the midpoint between start and destination.
        randomPosition = (startPosition + destiPosition) / 2.0f;
        // 计算轨迹的随机点 根据角度计算
        float rdx = 0;
        // Worked example: a release up and right of centre at 45 degrees gives dir -1 and rdx =
        // -(550 - 35 * 250 / 70) = -425. Shallow angles under 10 degrees bend 550, and steep ones
        // over 80 bend 300.
        float angle = ComputeAngle();
        int dir = angle > 0 ? -1 : 1;
        if (Mathf.Abs(angle) > 80f)
        {
            rdx = dir * 300;
        }
        else if (Mathf.Abs(angle) < 10f)
        {
            rdx = dir * 550;
        }
        else
        {
            rdx = dir * (550f - (Mathf.Abs(angle) - 10f) * 250f / 70f);
        }
        // The control point is then pushed sideways by rdx, 400 toward +z and 150 up.
        randomPosition.x += rdx;
        randomPosition.z += 400;
        randomPosition.y += 150;
        // Spin direction follows which side of x 0 the control point lands on.
        rotateFlag = randomPosition.x <= 0.0f ? false : true;

        // The second control point mirrors the first one's x about 0 and adds the same rx offset
        // used for the destination.
        Vector3 prepos = randomPosition;
        prepos.x *= -1;
        prepos.x += rx;

        myBezier = new Bezier(startPosition, randomPosition, prepos, destiPosition);

        // 沿着曲线方向在路径点储存40个位置点 默认40以上会衰减很慢
        for (int i = 1; i <= 40; i++)
        {
            // t runs from 0.025 to 1.0, so the start point is skipped and the last node is the
            // destination.
            Vector3 nodePosition = myBezier.GetPointAtTime(i * 0.025f);
            nodes.Add(nodePosition);
        }

        // Each segment takes 0.15 s of linear motion, about 6 s for all 40 nodes.
        args.Add("time", 0.15f);
        args.Add("easeType", iTween.EaseType.linear);
        // iTween calls MoveTarget by name on this object when each segment ends, which drives the
        // chain.
        args.Add("oncomplete", "MoveTarget");
        args.Add("oncompletetarget", gameObject);
        args.Add("position", nodes[nodeIndex]);

        MoveTarget();
    }

    /// <summary>
    /// 开始的移动飞碟的位置 调用ientween方式使位置移动到某些位置点
    /// </summary>
    private void MoveTarget()
    {
        // The chain ends after the last node or once the pet has caught the frisbee.
        if (nodeIndex >= nodes.Count || true == isPlayEnd)
        {
            return;
        }

        args["position"] = nodes[nodeIndex];
        iTween.MoveTo(gameObject, args);

        nodeIndex++;
        
        if (nodeIndex >= nodes.Count)
        {
			// The body turns non-kinematic as the final segment starts, while that tween is still
			// moving it. Gravity stays off.
			GetComponent<Rigidbody>().isKinematic = false;
        }
    }
	
	/// <summary>
    /// 结束飞碟飞行 恢复部分参数
    /// </summary>
    private void EndFly()
    {
        // Stops any running tween, then lays the frisbee flat at local y 0.1.
        iTween.Stop(gameObject);
        fly = false;
		GetComponent<Rigidbody>().isKinematic = true;
        Vector3 position = transform.localPosition;
        position.y = 0.1f;
        transform.localPosition = position;
        transform.localEulerAngles = Vector3.zero;
        
        AudioFactory.i.PlaySound("Audio/Sound/frisbee_end");
    }

    public void OnCollisionEnter(Collision collision)
    {
		// 如果底面是在地上 碰撞到House.i.yardFloor1 or House.i.yardFloor2 则结束飞碟的飞行
        if (fly)
        {
			// During flight, touching either yard floor ends the flight.
			if(collision.transform == House.i.yardFloor1 || collision.transform == House.i.yardFloor2)
			{
				EndFly();
				return;
			}
        }
		// After the flight, a touch on a yard floor lays the frisbee flat and kinematic in the
		// same way.
		if(collision.transform == House.i.yardFloor1 || collision.transform == House.i.yardFloor2)
      	{
			GetComponent<Rigidbody>().isKinematic = true;
			Vector3 pos = transform.localPosition;
			pos.y = 0.1f;
			transform.localPosition = pos;
			transform.localEulerAngles = Vector3.zero;
		}
    }

    /// <summary>
    /// Trigger contacts do nothing for this item.
    /// </summary>
    public override void OnTriggerEnter(Collider collisionInfo)
    {
    }

    public override void OnTriggerStay(Collider collisionInfo)
    {
    }

    public override void OnTriggerExit(Collider collisionInfo)
    {

    }

	/// <summary>
	/// 滑动事件回调 需要开启碰撞器
	/// </summary>
	public override bool CallOnSwipe(SwipeGesture gesture)
	{
		// Swipes are consumed without any effect.
		Debug.Log ("CallOnSwipe!");
		return true;
	}

	/// <summary>
	/// 拖动移到位置 根据手指的拖动的方向，确定接下来的两个中间点的方向 以至于计算出的曲线是根据手指触动的方向为依据
	/// </summary>
	public override void UpdatePosition(DragGesture gesture)
	{		
		// The screen depth of the current position keeps the finger mapping in the same depth
		// plane.
		Vector3 objScreenSpace = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(transform.localPosition);
		Vector3 localPosition = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(gesture.Position.x, gesture.Position.y, objScreenSpace.z));
		transform.localPosition = localPosition;
		Vector3 pos = transform.localPosition;
			// Pointer height picks z: z = ActScope[3] plus percent times 400 toward ActScope[2].
			// For example, mid-screen gives 200 units.
			float percent = Input.mousePosition.y / Screen.height;
			if (House.i != null)
			{
				pos.z = House.i.ActScope [3] + percent * (House.i.ActScope [2] - House.i.ActScope [3]) * (400 / Mathf.Abs( House.i.ActScope [2] - House.i.ActScope [3]));
				// Keeps the dragged frisbee at least 2 units above the current floor, or above the
				// yard floor when in the yard.
				if (GlobalParameters.CurLocation!=Location.Yard && pos.y < House.i.CurrentFloor.transform.localPosition.y + 2)
					pos.y = House.i.CurrentFloor.transform.localPosition.y + 2;
				if (GlobalParameters.CurLocation==Location.Yard && pos.y < House.i.yardFloor1.localPosition.y + 2)
					pos.y = House.i.yardFloor1.localPosition.y + 2;
			}
				
		transform.localPosition = pos;
		transform.localEulerAngles = new Vector3(30.0f, 0f, 0.0f);
	}

	#region Pet Action

	/// <summary>
	/// 宠物执行跟随飞碟的动作
	/// </summary>
	private void PetFollowFrisbee()
	{
		// 宠物添加跟随飞碟的动作
		petAi = PetAICtrl.i.CurrPetAI;
		// No chase without a pet or in yard play mode; petAi is still assigned for CheckPetPosition.
		if(petAi == null || petAi.IsPlayInYard)
		{
			return;
		}
		// The follow command is given this frisbee as its target before the pet is switched to the
		// "follow_frisbee" state.
		NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(petAi, "follow_frisbee");
		aiCmd.target = this.gameObject;
		aiCmd.targetTf = this.transform;
		NAIUtils.SetState(petAi, "humer", "follow_frisbee", null, null);
	}
	
	/// <summary>
	/// 宠物接住飞碟 将飞碟绑定到宠物身上
	/// </summary>
	public void CatchFrisbee(NNPetAI pet)
	{
        // Without a model controller the catch does nothing, and the flight flags stay as they
        // were.
        if(pet.petModeCtrl != null)
        {
			// Stops this object's flight tween.
			iTween.Stop(gameObject);
			isSelfRotate = false;
            isPlayEnd = true;
            fly = false;
			isInPetMouse = true;
            GetComponent<Rigidbody>().isKinematic = true;
            // 绑定到宠物身边
            transform.parent = pet.petModeCtrl.mTfTake;
            // Frisbee的位置与重力恢复初始化 这样在宠物从嘴巴吐出来的时候就不会受之前的参考值影响
            transform.localEulerAngles = Vector3.zero;
            // A fixed offset from the pet's take point. The reset rotation avoids carrying the
            // flight tilt into the release.
            transform.localPosition = new Vector3(0, 0, 5);

            AudioFactory.i.PlaySound("Audio/Sound/frisbee_end");

            Com.Zalsafen.Game.Manager.TaskMgr.i.UpdateTaskProgress(Com.Zalsafen.Game.Manager.ETaskActionType.E_CATCH_FRISBEE);
        }
	}

	/// <summary>
	/// 释放飞碟 将飞碟从宠物嘴巴中释放 重新激活重力系统 使飞碟顺利落地
	/// </summary>
	public void ReleaseFrisbee(NNPetAI pet)
	{
		// 将飞碟绑到初始位置
		transform.parent = GlobalParameters.Instance.itemTier;
		// 开始开启地面碰撞以及重力系统
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().useGravity = true;
		// A downward velocity of 20 makes the frisbee drop once it is released.
		GetComponent<Rigidbody>().AddForce(new Vector3(0, -20, 0), ForceMode.VelocityChange);
		// Experience pickups are created at the pet, with the count from
		// CommonUtils.GetRandomInt(2, 4).
		GameHelper.GetPropManager().CreatPickedExp(Com.Zalsafen.Common.Tool.CommonUtils.GetRandomInt(2, 4),pet.transform,pet.mPetData.m_PetId);
		isInPetMouse = false;
		// The pet's emotion rises by 20, and the item's num drops by the same amount, floored at
		// 0; num 15 becomes 0.
		int incPet = 20;
		pet.mPetData.m_emotion.mValue += incPet;
		mData.num -= incPet;
		if(mData.num < 0)
		{
			mData.num = 0;
		}
		PetCareMgr.i.SendPetPlayMsg(pet.mPetData, mData, 0);
	}
	
	/// <summary>
	/// 检查宠物身边的距离 若在一定范围内则执行动画
	/// </summary>
	private void CheckPetPosition()
	{
		Vector3 pos = transform.position;
		// 下图方式为圆形检测 
		if (petAi.petModeCtrl.mTfTake != null)
		{
			Vector3 objPos = petAi.petModeCtrl.mTfTake.position;
			// A sphere test of 20 units around the pet's take point triggers EndJump directly.
			if (Vector3.Distance(pos, objPos) <= 20.0f)
			{
				EndJump(null);
			}
		}
	}

	/// <summary>
	/// 主动接住飞碟 执行Jump动画
	/// </summary>
	private void JumpToCatchFrisbee()
	{
		// Plays "yd_jump" and passes EndJump as its callback.
		NAIUtils.PlayAnim(petAi, "yd_jump", 2.5f, EndJump);
	}
	/// <summary>
	/// 主动接住飞碟 执行Jump动画 动画结束后
	/// </summary>
	private void EndJump(NAICallbackDelegateParam param)
	{
		CatchFrisbee(petAi);
        NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(petAi, "follow_frisbee");
        (aiCmd as NAICmdFollowFrisbee).isCatched = true;
		Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
		// The pet then runs to a point 50 units toward -z from the screen centre, and
		// ReleaseFrisbeeAnim runs on arrival.
		pos.z -= 50;
		petAi.SetTarget(pos);
		petAi.DoMove(PetMoveType.Run, ReleaseFrisbeeAnim);
	}

	/// <summary>
	/// 释放嘴里的飞碟 执行释放动作
	/// </summary>
	private void ReleaseFrisbeeAnim(object param)
	{
		// Plays the release animation, drops the frisbee and returns the pet to the "screen_ai"
		// state.
		NAIUtils.PlayAnim(petAi, "zl_take_end");
		ReleaseFrisbee(petAi);
		NAIUtils.SetState(petAi, "ai", "screen_ai", null, null);
	}
	#endregion
}
