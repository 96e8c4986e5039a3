/*
 * Base behavior for a pet playing on a yard toy. When the pet arrives at the toy, the callback
 * turns it away from the toy's facing and then calls JumpToToy. EndAI levels the pet, ends yard
 * play, sends the pet back and clears both references.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class YardToyBaseAI
{
	protected const float DEFAULT_RORATE_TIME = 0.2f;
	protected PaintItemSrc tarPaint;
	protected NNPetAI tarPetAI;

	public YardToyBaseAI() {
	}

	public virtual void StartPlay(NNPetAI petAI, PaintItemSrc paint) {

	}

	/// <summary>
	/// 获取跳跃目标点
	/// </summary>
	/// <returns>The jump point.</returns>
	virtual protected Vector3 GetJumpPoint() {
		float offY = 0;
		BoxCollider boxCollider = tarPaint.GetComponent<BoxCollider>();
		if (boxCollider != null) {
			// The point lies on the collider's edge along the toy's local z axis. For example,
			// size.z 2 and center.z 0.5 give 1.5, and a 90° yaw turns that into (1.5, 0, 0) added
			// to the toy's local position. Without a collider, the point is the toy's own
			// position.
			offY = boxCollider.size.z / 2 + boxCollider.center.z;
		}
		float towardY = tarPaint.transform.localEulerAngles.y;
		Vector3 vec = new Vector3(0, 0, offY);
		vec = Quaternion.AngleAxis(towardY, Vector3.up) * vec;
		return tarPaint.transform.localPosition + vec;
	}

	/// <summary>
	/// 移动到工具回调
	/// </summary>
	/// <param name="param">Parameter.</param>
	virtual protected void CallBackRunToTarget(object param) {
		CallBackStartAI();
	}

	virtual protected void CallBackStartAI() {
		NAIUtils.SetState(tarPetAI, "humer", "zl_idle");
		Vector3 curRot = tarPetAI.transform.localRotation.eulerAngles;
		Vector3 tarRot = tarPaint.transform.eulerAngles;
		tarRot.y += 180;
		// Both angles are brought into [360, 720), so a pet at 10° facing a toy at 90° tweens from
		// 370 to 630.
		while (tarRot.y >= 360)	{
			tarRot.y -= 360;
		}
		while (tarRot.y < 360) {
			tarRot.y += 360;
		}
		while (curRot.y >= 360)	{
			curRot.y -= 360;
		}
		while (curRot.y < 360) {
			curRot.y += 360;
		}
		YXTweenTool.SetTweenRotation(tarPetAI.gameObject, 0, DEFAULT_RORATE_TIME, curRot, tarRot, UITweener.Method.EaseInOut, delegate {
			JumpToToy();
		});
	}

	/// <summary>
	/// 跳跃到秋千板上面准备跳秋千
	/// </summary>
	virtual protected void JumpToToy() {

	}

	public virtual void EndAI() {
		Vector3 curRot = tarPetAI.transform.localEulerAngles;
		curRot.x = 0;
		curRot.z = 0;
		tarPetAI.transform.localEulerAngles = curRot;

		tarPetAI.StopPlayInYard();
		PetAICtrl.i.GoToScreenSome(tarPetAI, false);

		tarPaint = null;
		tarPetAI = null;
	}
}
