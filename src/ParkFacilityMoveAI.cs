using System.Collections;
using UnityEngine;

/// <summary>
/// A park facility that carries the pet round its track (facilityAI "ParkFacilityMoveAI" of
/// xml/facilityCfg, ParkFacilityCfg): the pet gets on, the facility goes along its mover's curve once
/// (ParkBazierMover), and at the end the pet gets off where it got on.
/// </summary>
public class ParkFacilityMoveAI : ParkFacilityAI
{
	private const int TRACK_POINTS = 6;
	private const float TRACK_RADIUS = 150f;

	private ParkBazierMover mover;
	private Transform petTf;
	private Transform petParent;
	private Vector3 startPos;
	private Quaternion startRot;

	void Awake()
	{
		startPos = transform.position;
		startRot = transform.rotation;
		mover = gameObject.AddComponent<ParkBazierMover>();
		mover.enabled = false;
		mover.loop = false;
		mover.speed = 300f;
		// The mover tells the facility itself when it is at the end (the engine's blank target goes).
		if (mover.target != null && mover.target != transform)
		{
			Destroy(mover.target.gameObject);
		}
		mover.target = transform;
		mover.functionName = "OnMoveEnd";
		// The track's points (those the engine gives, or made here) lie round where the facility
		// stands; they do not move with it.
		if (mover.points == null || mover.points.Length < 2)
		{
			mover.points = new Transform[TRACK_POINTS];
		}
		int count = mover.points.Length;
		for (int n = 0; n < count; n++)
		{
			if (mover.points[n] == null)
			{
				mover.points[n] = new GameObject("point" + n).transform;
			}
			mover.points[n].parent = transform.parent;
			float angle = n * Mathf.PI * 2f / count;
			mover.points[n].position = startPos + new Vector3(Mathf.Sin(angle) * TRACK_RADIUS, 0f, (Mathf.Cos(angle) - 1f) * TRACK_RADIUS);
		}
	}

	public ParkBazierMover Mover
	{
		get { return mover; }
	}

	protected override void Use(Transform tar)
	{
		petTf = tar;
		petParent = tar.parent;
		tar.position = PreStartPosition(transform.position);
		tar.parent = transform;
		mover.enabled = true;
	}

	/// <summary>
	/// The mover is at the end of its curve.
	/// </summary>
	void OnMoveEnd()
	{
		EndAI();
	}

	public override void EndAI()
	{
		mover.enabled = false;
		transform.position = startPos;
		transform.rotation = startRot;
		if (petTf != null)
		{
			petTf.parent = petParent;
			petTf.position = PreStartPosition(startPos);
			petTf = null;
		}
		base.EndAI();
	}

	/// <summary>
	/// The pet gets on beside the facility, on the side drawn for it.
	/// </summary>
	public override Vector3 PreStartPosition(Vector3 selfPos)
	{
		return selfPos + new Vector3(mLRRnd == LeftRightDef.Left ? -30f : 30f, 20f, 0f);
	}
}
