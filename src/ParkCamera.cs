/*
 * Eases the park camera toward per-axis targets moveX, moveY and moveZ with SmoothDamp, and Update
 * drives each axis only while its flag is set. The absolute Move…2 methods clamp and set a target,
 * and the delta Move methods add to the current target. X is bounded by the park's ValidScopeX, Y
 * by a band around the initial height set in InitPosi, and Z by minZ to maxZ, whose upper end the
 * pinch handler changes.
 */
using UnityEngine;

public class ParkCamera : BaseCam
{
	public const float Z_MAX_MIN = 855f;
	public const float Z_MAX_MAX = 1300f;

	private Park parkIns;

	[HideInInspector]
	public float initX;

	[HideInInspector]
	public float initY;

	[HideInInspector]
	public float initZ;

	[HideInInspector]
	public bool isInit;

	[HideInInspector]
	public float moveX;

	[HideInInspector]
	public bool isMoveX;

	[HideInInspector]
	public float moveTimeX;

	[HideInInspector]
	public float moveSpeedX;

	[HideInInspector]
	public float moveY;

	[HideInInspector]
	public float minY;

	[HideInInspector]
	public float maxY;

	[HideInInspector]
	public bool isMoveY;

	[HideInInspector]
	public float moveTimeY;

	[HideInInspector]
	public float moveSpeedY;

	[HideInInspector]
	public float minZ = 300f;

	[HideInInspector]
	public float maxZ = Z_MAX_MIN;

	[HideInInspector]
	public float moveZ;

	[HideInInspector]
	public bool isMoveZ;

	[HideInInspector]
	public float moveTimeZ;

	[HideInInspector]
	public float moveSpeedZ;

	public void Start()
	{		
		parkIns = NGUITools.FindInParents<Park>(gameObject);
		isInit = true;
		initX = this.transform.position.x;
		initY = this.transform.position.y;
		initZ = this.transform.position.z;
		Init();

		SwitchMusic(Location.Park);
	}

	void OnEnable()
	{
		isInit = true;
		initX = this.transform.position.x;
		initY = this.transform.position.y;
		initZ = this.transform.position.z;
		Init();

		SwitchMusic(Location.Park);

		moveX = this.transform.position.x;
	}

	public void Update()
	{
		if (isMoveX)
			MoveX();

		if (isMoveY)
			MoveY();

		if (isMoveZ)
			MoveZ();
	}

	private void MoveX()
	{
		float curX = this.transform.localPosition.x;
		// Within one unit the axis stops, zeroes its velocity and takes the current value as its
		// target, so the next delta starts from where the camera is; X is read and written in
		// local space, Y and Z in world space.
		if (Mathf.Abs(curX - moveX) < 1f)
		{
			isMoveX = false;
			moveSpeedX = 0f;
			moveX = curX;
			return;
		}
		
		float tarX = Mathf.SmoothDamp(curX, moveX, ref moveSpeedX, moveTimeX);
		Vector3 newPos = this.transform.localPosition;
		newPos.x = tarX;
		this.transform.localPosition = newPos;
	}

	private void MoveY()
	{
		float curY = this.transform.position.y;
		if (Mathf.Abs(curY - moveY) < 1f)
		{
			isMoveY = false;
			moveSpeedY = 0f;
			moveY = curY;
			return;
		}
		
		float tarY = Mathf.SmoothDamp(curY, moveY, ref moveSpeedY, moveTimeY);
		Vector3 newPos = this.transform.position;
		newPos.y = tarY;
		this.transform.position = newPos;
	}

	private void MoveZ()
	{
		float curZ = this.transform.position.z;
		if (Mathf.Abs(curZ - moveZ) < 1f)
		{
			isMoveZ = false;
			moveSpeedZ = 0f;
			moveZ = curZ;
			return;
		}
		
		float tarZ = Mathf.SmoothDamp(curZ, moveZ, ref moveSpeedZ, moveTimeZ);
		Vector3 newPos = this.transform.position;
		newPos.z = tarZ;
		this.transform.position = newPos;
	}

	public override void InitPosi()
	{
		if (!isInit) {
			return;
		}
		//not init z
		Vector3 pos = this.transform.position;
		pos.x = initX;
		pos.y = initY;
		this.transform.position = pos;
		moveX = initX;
		moveY = initY;
		moveZ = initZ;

		minY = moveY - 8f;
		maxY = moveY + 16f;
	}

	public override void MoveX(float delta)
	{
		this.MoveX2(moveX + delta);
        // MoveX2 sets 0.3, so this line after it makes delta moves ease with 0.2 seconds.
        moveTimeX = 0.2f;
	}

	public override void MoveX2(float tar)
	{		
		moveX = parkIns.ValidScopeX(tar, 15);
		isMoveX = true;
		moveTimeX = 0.3f;
	}

	public override void RevertX()
	{
		// Rechecks the current target with margin -10 and moves only if that check changes it.
		float tar = parkIns.ValidScopeX(moveX, -10);

		if (tar == moveX)
			return;
		
		MoveX2(tar);
	}


	public override void MoveY(float delta)
	{
		this.MoveY2(moveY + delta);
		moveTimeY = 0.2f;
	}
	
	public override void MoveY2(float tar)
	{	
		moveY = Mathf.Clamp(tar, minY, maxY);
		isMoveY = true;
		moveTimeY = 0.3f;
	}

	public override void MoveZ(float delta)
	{
		this.MoveZ2(moveZ + delta);
		moveTimeZ = 0.2f;
	}
	
	public override void MoveZ2(float tar)
	{
		moveZ = Mathf.Clamp(tar, minZ, maxZ);
		isMoveZ = true;
		moveTimeZ = 0.3f;
	}

	public override void RevertY()
	{

	}
}
