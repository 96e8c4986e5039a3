using System.Collections;
using UnityEngine;

/// <summary>
/// A rocking park facility (facilityAI "ParkFacilityYouyouAI" of xml/facilityCfg): the pet sits on it
/// and it rocks to and fro a while, then the pet gets down on its side.
/// </summary>
public class ParkFacilityYouyouAI : ParkFacilityAI
{
	private const float ANGLE = 15f;
	private const float ROCK_TIME = 2f;
	private const float ROCKS = 2f;

	private Transform petTf;
	private Transform petParent;

	protected override void Use(Transform tar)
	{
		petTf = tar;
		petParent = tar.parent;
		tar.position = transform.position + Vector3.up * 30f;
		tar.parent = transform;
		StartCoroutine(Rock());
	}

	private IEnumerator Rock()
	{
		Quaternion start = transform.localRotation;
		for (float t = 0f; t < ROCK_TIME; t += Time.deltaTime)
		{
			transform.localRotation = start * Quaternion.Euler(0f, 0f, ANGLE * Mathf.Sin(Mathf.PI * 2f * ROCKS * t / ROCK_TIME));
			yield return null;
		}
		transform.localRotation = start;
		EndAI();
	}

	public override void EndAI()
	{
		if (petTf != null)
		{
			petTf.parent = petParent;
			petTf.position = PreStartPosition(transform.position);
			petTf = null;
		}
		base.EndAI();
	}

	public override Vector3 PreStartPosition(Vector3 selfPos)
	{
		return selfPos + new Vector3(mLRRnd == LeftRightDef.Left ? -60f : 60f, 0f, 0f);
	}
}
