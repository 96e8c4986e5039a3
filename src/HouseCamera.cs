/*
 * Eases a camera along X and Y toward target values. Start and OnEnable record the current
 * position as home. MoveX/MoveY add a drag delta to the target, and MoveX2/MoveY2 set a target and
 * clamp it. Update then steps the transform toward it with SmoothDamp each frame until it is
 * within one unit. InitPosi snaps back to home and derives the Y limits from it.
 */
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class HouseCamera : BaseCam
{
	public float initX;

	public float initY;

	/// <summary>
	/// Set once a home position has been recorded; until then InitPosi leaves the camera where it
	/// is.
	/// </summary>
	public bool isInit;

	public float moveX;

	public bool isMoveX;

	public float moveTimeX;

	public float moveSpeedX;

	public float moveY;

	public float minY;

	public float maxY;

	public bool isMoveY;

	public float moveTimeY;

	public float moveSpeedY;

	public void Start()
	{
		isInit = true;
		initX = base.transform.position.x;
		initY = base.transform.position.y;
		Init();
		if (GameBridge.yxClient != null && GameBridge.yxClient.IsEnterGame)
		{
			SwitchMusic(Location.Lobby);
		}
	}

	private void OnEnable()
	{
		isInit = true;
		initX = base.transform.position.x;
		initY = base.transform.position.y;
		Init();
		if (GameBridge.yxClient != null && GameBridge.yxClient.IsEnterGame)
		{
			SwitchMusic(Location.Lobby);
		}
		// Targeting the current X makes the first drag delta start from where the camera actually
		// is.
		moveX = base.transform.position.x;
	}

	public void Update()
	{
		if (isMoveX)
		{
			MoveX();
		}
		if (isMoveY)
		{
			MoveY();
		}
	}

	private void MoveX()
	{
		float x = base.transform.position.x;
		// Within one unit the move stops and the velocity is zeroed, so the next SmoothDamp starts
		// from rest.
		if (Mathf.Abs(x - moveX) < 1f)
		{
			isMoveX = false;
			moveSpeedX = 0f;
			moveX = x;
		}
		else
		{
			float newX = Mathf.SmoothDamp(x, moveX, ref moveSpeedX, moveTimeX);
			Vector3 position = base.transform.position;
			position.x = newX;
			base.transform.position = position;
		}
	}

	private void MoveY()
	{
		float y = base.transform.position.y;
		if (Mathf.Abs(y - moveY) < 1f)
		{
			isMoveY = false;
			moveSpeedY = 0f;
			moveY = y;
		}
		else
		{
			float newY = Mathf.SmoothDamp(y, moveY, ref moveSpeedY, moveTimeY);
			Vector3 position = base.transform.position;
			position.y = newY;
			base.transform.position = position;
		}
	}

	public override void InitPosi()
	{
		if (isInit)
		{
			Vector3 position = base.transform.position;
			position.x = initX;
			position.y = initY;
			base.transform.position = position;
			moveX = initX;
			moveY = initY;
			// For example, a home Y of 10 gives a range of 4 to 27.
			minY = moveY - 6f;
			maxY = moveY + 17f;
		}
	}

	public override void MoveX(float delta)
	{
		MoveX2(moveX + delta);
		// This replaces the 0.3 set by MoveX2, so delta-driven moves ease faster than direct
		// targeting.
		moveTimeX = 0.2f;
	}

	public override void MoveX2(float tar)
	{
		moveX = House.i.ValidScopeX(tar, 15);
		isMoveX = true;
		moveTimeX = 0.3f;
	}

	public override void RevertX()
	{
		// A new move starts only when ValidScopeX with -10 returns a different value than the
		// current target.
		float validX = House.i.ValidScopeX(moveX, -10);
		if (validX != moveX)
		{
			MoveX2(validX);
		}
	}

	public override void MoveY(float delta)
	{
		MoveY2(moveY + delta);
		moveTimeY = 0.2f;
	}

	public override void MoveY2(float tar)
	{
		moveY = Mathf.Clamp(tar, minY, maxY);
		isMoveY = true;
		moveTimeY = 0.3f;
	}

	public override void RevertY()
	{
	}
}
