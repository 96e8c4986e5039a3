using System.Collections;
using UnityEngine;

/// <summary>
/// A park facility the pet climbs (facilityAI "ParkFacilityPaAI" of xml/facilityCfg): the pet climbs
/// to its top and slides down on its side.
/// </summary>
public class ParkFacilityPaAI : ParkFacilityAI
{
	private const float HEIGHT = 100f;
	private const float CLIMB_TIME = 1f;
	private const float SLIDE_TIME = 0.5f;

	protected override void Use(Transform tar)
	{
		StartCoroutine(Climb(tar));
	}

	private IEnumerator Climb(Transform tar)
	{
		Vector3 bottom = transform.position;
		Vector3 top = bottom + Vector3.up * HEIGHT;
		Vector3 end = PreStartPosition(bottom);
		for (float t = 0f; t < CLIMB_TIME; t += Time.deltaTime)
		{
			tar.position = Vector3.Lerp(bottom, top, t / CLIMB_TIME);
			yield return null;
		}
		for (float t = 0f; t < SLIDE_TIME; t += Time.deltaTime)
		{
			tar.position = Vector3.Lerp(top, end, t / SLIDE_TIME);
			yield return null;
		}
		tar.position = end;
		EndAI();
	}

	public override Vector3 PreStartPosition(Vector3 selfPos)
	{
		return selfPos + new Vector3(mLRRnd == LeftRightDef.Left ? -70f : 70f, 0f, 0f);
	}
}
