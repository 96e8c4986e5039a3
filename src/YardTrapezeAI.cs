/*
 * Trapeze-style yard toy behavior. StartPlay stops eating and drinking, marks yard play and runs
 * the pet to the jump point, after which the base class turns the pet and calls JumpToToy. Both
 * the jump and the later fall report completion to the toy's object through iTween messages.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// 秋千 || 踏板 || 架子
/// </summary>
public class YardTrapezeAI : YardToyBaseAI
{
	public YardTrapezeAI()
	{
	}

	public override void StartPlay(NNPetAI petAI, PaintItemSrc paint) {
		if (petAI == null || paint == null) {
			return;
		}

		tarPetAI = petAI;
		tarPaint = paint;

		tarPetAI.EndEat();
		tarPetAI.EndDrink();
		tarPetAI.StartPlayInYard(paint);
		Vector3 pos = GetJumpPoint();
		NAIUtils.SetState(tarPetAI, "humer", string.Empty);
		Com.Zalsafen.Game.Tool.NNPetAIUtils.RunToTargetPosition(tarPetAI, pos, new CallFunc(CallBackRunToTarget), null);
	}

	override protected void JumpToToy() {
		Hashtable jumpArgs = new Hashtable();
		Vector3 pos = tarPaint.transform.localPosition;
		// The landing height is the toy's paintHeight above its local position. When the move
		// finishes, iTween sends OnJumpComplete with 1 to the toy's object.
		pos.y += tarPaint.data.std.paintHeight;
		jumpArgs.Add("position", pos);
		jumpArgs.Add("orienttopath", true);
		jumpArgs.Add("time", 0.5f);
		jumpArgs.Add("easetype", iTween.EaseType.easeInCubic);
		jumpArgs.Add("oncomplete", "OnJumpComplete");
		jumpArgs.Add("oncompletetarget", tarPaint.gameObject);
		jumpArgs.Add("oncompleteparams", 1);
		iTween.MoveTo(tarPetAI.gameObject, jumpArgs);
		NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f);
	}

	/// <summary>
	/// 跳到荡秋千的地方
	/// </summary>
	public void CallToSwingComplelte() {
		// Once EndAI has cleared both references, this returns without moving the pet.
		if (tarPaint == null || tarPetAI == null) {
			return;
		}
		Vector3 pos = GetJumpPoint();
		Hashtable arg1 = new Hashtable();
		// The fall lands at local height zero in front of the toy. The tween is named with the
		// pet's key.
		pos.y = 0;
		arg1.Add("name", tarPetAI.PetKey);
		arg1.Add("position", pos);
		arg1.Add("orienttopath", true);
		arg1.Add("time", 0.5f);
		arg1.Add("easetype", iTween.EaseType.easeInCubic);
		arg1.Add("oncomplete", "OnFallComplete");
		arg1.Add("oncompletetarget", tarPaint.gameObject);
		arg1.Add("oncompleteparams", 1);
		iTween.MoveTo(tarPetAI.gameObject, arg1);
		NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f);
	}
}
