using System.Collections;
using UnityEngine;

/// <summary>
/// A park facility the pet jumps on (facilityAI "ParkFacilityJumpAI" of xml/facilityCfg): the pet gets
/// on top and bounces a few times, then gets down on its side.
/// </summary>
public class ParkFacilityJumpAI : ParkFacilityAI
{
	private const int JUMPS = 3;
	private const float JUMP_HEIGHT = 80f;
	private const float JUMP_TIME = 0.5f;
	private const float TOP = 50f;

	protected override void Use(Transform tar)
	{
		StartCoroutine(Jump(tar));
	}

	private IEnumerator Jump(Transform tar)
	{
		Vector3 top = transform.position + Vector3.up * TOP;
		for (int n = 0; n < JUMPS; n++)
		{
			for (float t = 0f; t < JUMP_TIME; t += Time.deltaTime)
			{
				tar.position = top + Vector3.up * (JUMP_HEIGHT * Mathf.Sin(Mathf.PI * t / JUMP_TIME));
				yield return null;
			}
		}
		tar.position = PreStartPosition(transform.position);
		EndAI();
	}

	public override Vector3 PreStartPosition(Vector3 selfPos)
	{
		return selfPos + new Vector3(mLRRnd == LeftRightDef.Left ? -60f : 60f, 0f, 0f);
	}
}
