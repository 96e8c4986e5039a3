using System.Collections;
using UnityEngine;

/// <summary>
/// A hoop in the park (facilityAI "ParkFacilityJumpQuanquanAI" of xml/facilityCfg): the pet jumps
/// through it from its side to the other.
/// </summary>
public class ParkFacilityJumpQuanquanAI : ParkFacilityAI
{
	private const float JUMP_HEIGHT = 60f;
	private const float JUMP_TIME = 0.8f;

	protected override void Use(Transform tar)
	{
		StartCoroutine(JumpThrough(tar));
	}

	private IEnumerator JumpThrough(Transform tar)
	{
		Vector3 from = PreStartPosition(transform.position);
		Vector3 to = transform.position + (transform.position - from);
		to.y = from.y;
		for (float t = 0f; t < JUMP_TIME; t += Time.deltaTime)
		{
			float k = t / JUMP_TIME;
			tar.position = Vector3.Lerp(from, to, k) + Vector3.up * (JUMP_HEIGHT * Mathf.Sin(Mathf.PI * k));
			yield return null;
		}
		tar.position = to;
		EndAI();
	}

	public override Vector3 PreStartPosition(Vector3 selfPos)
	{
		return selfPos + new Vector3(mLRRnd == LeftRightDef.Left ? -80f : 80f, 0f, 0f);
	}
}
