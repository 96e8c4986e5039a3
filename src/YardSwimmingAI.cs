/*
 * Leads a pet through a swimming routine in a yard pool. The pet runs to a jump point, jumps onto
 * the pool edge and then into the water. It flips, swims a random loop, jumps back onto the edge
 * and finally down to the jump point. Each hop is an iTween move whose completion message goes to
 * the pool object with this instance as its parameter. The particle fields are filled by resource
 * callbacks in AddParticle; they stay null until those run, which the later null checks allow for.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class YardSwimmingAI : YardToyBaseAI
{
	private ParticleSystem particle;

	private ParticleSystem particleSpot;

	public override void StartPlay(NNPetAI petAI, PaintItemSrc paint)
	{
		if (petAI != null && paint != null)
		{
			// The pet stops eating and drinking before it runs, and the routine keeps the pet and
			// pool for every later step.
			tarPetAI = petAI;
			tarPaint = paint;
			tarPetAI.EndEat();
			tarPetAI.EndDrink();
			tarPetAI.StartPlayInYard(paint);
			Vector3 jumpPoint = GetJumpPoint();
			NAIUtils.SetState(tarPetAI, "humer", string.Empty);
			NNPetAIUtils.RunToTargetPosition(tarPetAI, jumpPoint, CallBackRunToTarget);
		}
	}

	protected override void JumpToToy()
	{
		Hashtable hashtable = new Hashtable();
		Vector3 jumpToPosition = GetJumpToPosition();
		// The paint height raises the landing point to the pool edge.
		jumpToPosition.y += tarPaint.data.std.paintHeight;
		hashtable.Add("position", jumpToPosition);
		hashtable.Add("orienttopath", true);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", iTween.EaseType.easeInCubic);
		hashtable.Add("oncomplete", "OnJumpSwimmingComplete");
		hashtable.Add("oncompletetarget", tarPaint.gameObject);
		hashtable.Add("oncompleteparams", this);
		iTween.MoveTo(tarPetAI.gameObject, hashtable);
		NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f);
	}

	private Vector3 GetJumpToPosition()
	{
		float forward = 0f;
		BoxCollider boxCollider = tarPaint.GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			// Forward is the collider's far half-depth plus its center; for example, size.z 100
			// and center.z 0 give 50.
			forward = boxCollider.size.z / 2f + boxCollider.center.z;
		}
		// Moving back 20 units lands the pet just inside that edge. With a yaw of 90 degrees, an
		// offset of (0, 0, 30) becomes (30, 0, 0).
		forward -= 20f;
		float towardY = tarPaint.transform.localEulerAngles.y;
		Vector3 offset = new Vector3(0f, 0f, forward);
		offset = Quaternion.AngleAxis(towardY, Vector3.up) * offset;
		// The result is in the same space as the pool's localPosition.
		return tarPaint.transform.localPosition + offset;
	}

	private void SetIdleState()
	{
		if (tarPetAI != null)
		{
			NAIUtils.SetState(tarPetAI, "humer", "zl_idle");
			// Pitch and roll are zeroed because orienttopath moves leave the pet tilted along the
			// path.
			Vector3 localEulerAngles = tarPetAI.transform.localEulerAngles;
			localEulerAngles.x = 0f;
			localEulerAngles.z = 0f;
			tarPetAI.transform.localEulerAngles = localEulerAngles;
		}
	}

	public void OnJumpToComplete()
	{
		SetIdleState();
		JumpInPool();
	}

	private void JumpInPool()
	{
		Hashtable hashtable = new Hashtable();
		Vector3 localPosition = tarPaint.gameObject.transform.localPosition;
		// y 0 places the pet at the pool's floor level.
		localPosition.y = 0f;
		hashtable.Add("position", localPosition);
		hashtable.Add("orienttopath", true);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", iTween.EaseType.easeInCubic);
		hashtable.Add("oncomplete", "OnJumpToPoolComplete");
		hashtable.Add("oncompletetarget", tarPaint.gameObject);
		hashtable.Add("oncompleteparams", this);
		iTween.MoveTo(tarPetAI.gameObject, hashtable);
		NAIUtils.PlayAnim(tarPetAI, "yd_jump", 2f);
	}

	public void OnJumpToPoolComplete()
	{
		SetIdleState();
		AddParticle();
		NAIUtils.PlayAnim(tarPetAI, "zl_houkongfan", 1f, PlayInPool);
	}

	private void AddParticle()
	{
		UnityTools.GetRes<GameObject>("Prefab/swimmingSpot", "swimmingSpot", delegate(string Path, string name, object obj, object param)
		{
			particleSpot = (obj as GameObject).GetComponent<ParticleSystem>();
			if (particleSpot != null)
			{
				// The splash stays with the pool at the pet's spot, 12 units up, and plays at
				// once.
				particleSpot.transform.parent = tarPaint.gameObject.transform;
				Vector3 position = tarPetAI.gameObject.transform.position;
				position.y = 12f;
				particleSpot.transform.position = position;
				particleSpot.Play();
			}
		});
		UnityTools.GetRes<GameObject>("Prefab/swimming", "swimming", delegate(string Path, string name, object obj, object param)
		{
			particle = (obj as GameObject).GetComponent<ParticleSystem>();
			if (particle != null)
			{
				particle.transform.parent = tarPaint.gameObject.transform;
				// The trail is placed 12 units above the pool origin and then reparented to the
				// pet. Setting parent keeps its world position, so it follows the pet. Its
				// emission stays at zero until PlayInPool.
				particle.transform.localPosition = new Vector3(0f, 12f, 0f);
				particle.transform.parent = tarPetAI.gameObject.transform;
				particle.emissionRate = 0f;
			}
		});
	}

	private void PlayInPool(NAICallbackDelegateParam callbackParam)
	{
		NAIUtils.PlayAnim(tarPetAI, "yd_run", 1f);
		if (particle != null)
		{
			particle.enableEmission = true;
			particle.emissionRate = DEFAULT_RORATE_TIME;
		}
		if (particleSpot != null)
		{
			particleSpot.enableEmission = false;
		}
		Vector3[] playPath = GetPlayPath();
		// The swim takes 16 seconds at constant speed through the five path points.
		iTween.MoveTo(tarPetAI.gameObject, iTween.Hash("path", playPath, "time", 16, "orienttopath", true, "islocal", false, "easeType", iTween.EaseType.linear, "oncomplete", "PlayInPoolComplete", "oncompletetarget", tarPaint.gameObject, "oncompleteparams", this));
	}

	private Vector3[] GetPlayPath()
	{
		Vector3[] path = new Vector3[5];
		List<Vector3> list = new List<Vector3>();
		for (int i = 0; i < 4; i++)
		{
			GameObject marker = new GameObject();
			marker.transform.parent = tarPaint.gameObject.transform;
			// The four markers take the quadrants (+,+), (-,+), (-,-) and (+,-) around the pool
			// center.
			Vector2 quadrant = new Vector3(1f, 1f);
			if (i == 1)
			{
				quadrant = new Vector3(-1f, 1f);
			}
			if (i == 2)
			{
				quadrant = new Vector3(-1f, -1f);
			}
			if (i == 3)
			{
				quadrant = new Vector3(1f, -1f);
			}
			// Integer Random.Range excludes its maximum, so X offsets are 50–99 and Z offsets are
			// 20–59 before the pool's transform is applied.
			Vector3 localPosition = new Vector3(quadrant.x * Random.Range(50, 100), 0f, quadrant.y * Random.Range(20, 60));
			marker.transform.localPosition = localPosition;
			// A temporary child converts the local offset to a world point. The world point is
			// read before the destroy takes effect.
			list.Add(marker.transform.position);
			Object.Destroy(marker);
		}
		int count = list.Count;
		for (int j = 0; j < count; j++)
		{
			// Random picks without replacement shuffle the four points into path[0..3].
			int index = Random.Range(0, list.Count);
			Vector3 point = list[index];
			path[j] = point;
			list.Remove(point);
		}
		// The swim ends back at the pool center.
		path[4] = tarPaint.gameObject.transform.position;
		return path;
	}

	public void PlayInPoolComplete()
	{
		SetIdleState();
		if (particle != null)
		{
			// Returns the particle to the pool before dropping the reference so it stops trailing
			// the pet; it goes once its last particles have faded, as does the splash.
			particle.transform.parent = tarPaint.gameObject.transform;
			particle.enableEmission = false;
			Object.Destroy(particle.gameObject, particle.startLifetime);
			particle = null;
		}
		if (particleSpot != null)
		{
			Object.Destroy(particleSpot.gameObject, particleSpot.startLifetime);
			particleSpot = null;
		}
		Hashtable hashtable = new Hashtable();
		Vector3 jumpToPosition = GetJumpToPosition();
		jumpToPosition.y += tarPaint.data.std.paintHeight;
		hashtable.Add("position", jumpToPosition);
		hashtable.Add("orienttopath", true);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", iTween.EaseType.easeInCubic);
		hashtable.Add("oncomplete", "OnJumpOutPoolComplete");
		hashtable.Add("oncompletetarget", tarPaint.gameObject);
		hashtable.Add("oncompleteparams", this);
		iTween.MoveTo(tarPetAI.gameObject, hashtable);
		NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f);
	}

	public void OnJumpOutPoolComplete()
	{
		SetIdleState();
		Vector3 jumpPoint = GetJumpPoint();
		Hashtable hashtable = new Hashtable();
		// Landing at y 0 puts the pet back on the ground, and orienttopath is off, so the pet
		// keeps its facing.
		jumpPoint.y = 0f;
		hashtable.Add("position", jumpPoint);
		hashtable.Add("orienttopath", false);
		hashtable.Add("time", 0.5f);
		hashtable.Add("easetype", iTween.EaseType.easeInCubic);
		hashtable.Add("oncomplete", "JumpLeavePoolComplete");
		hashtable.Add("oncompletetarget", tarPaint.gameObject);
		hashtable.Add("oncompleteparams", this);
		iTween.MoveTo(tarPetAI.gameObject, hashtable);
		NAIUtils.PlayAnim(tarPetAI, "yd_jump", 1.5f);
	}
}
