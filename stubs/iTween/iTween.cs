// Stand-in for the iTween library: MoveTo / RotateTo / ValueTo add an iTween component to the target that
// each frame moves it toward the goal over "time" seconds (after "delay"), eased by "easetype". At the end it
// sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" (the target when unset) and removes
// itself; a "loop" / "pingPong" tween sends it at each end and keeps going until Stop. ValueTo sends
// "onupdate" with the value to "onupdatetarget" each frame. Keys are read without regard to case.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	/// <summary>The running tweens.</summary>
	static readonly List<iTween> tweens = new List<iTween>();

	/// <summary>"move", "rotate" or "value".</summary>
	public string type;
	public string method = "to";
	public string id;

	Hashtable args;
	float time = 1f;
	float delay;
	EaseType easeType = EaseType.easeOutQuad;
	LoopType loopType = LoopType.none;
	bool isLocal;
	bool orientToPath;
	bool reverse;
	bool stopped;
	float runningTime;
	Vector3[] points;
	object fromValue;
	object toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	/// <summary>Moves to "position" (a Vector3 or Transform) or along "path" (Vector3[] or Transform[]),
	/// in local space when "islocal"; "orienttopath" turns it to face the way it moves.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }

	/// <summary>Turns to the Euler angles "rotation" (a Vector3 or Transform), in local space when "islocal",
	/// the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }

	/// <summary>Runs a value (float, Vector2 or Vector3) from "from" to "to", sending it with "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	/// <summary>Stops every tween.</summary>
	public static void Stop()
	{
		foreach (iTween t in tweens.ToArray()) t.Dispose();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in tweens.ToArray())
			if (t.gameObject == target) t.Dispose();
	}

	public static void Stop(GameObject target, bool includechildren)
	{
		Stop(target);
		if (!includechildren || target == null) return;
		foreach (Transform child in target.transform) Stop(child.gameObject, true);
	}

	/// <summary>Stops the target's tweens of a type ("move", "rotate", "value", or with the method: "moveto"...).</summary>
	public static void Stop(GameObject target, string type)
	{
		type = (type ?? "").ToLowerInvariant();
		foreach (iTween t in tweens.ToArray())
			if (t.gameObject == target && (t.type + t.method).StartsWith(type)) t.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		if (target == null) return;
		Hashtable clean = new Hashtable();
		if (args != null)
			foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// A new tween of a kind replaces the running one of that kind on the object.
		Stop(target, type);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = clean;
		tween.id = clean.ContainsKey("name") ? clean["name"] as string : null;
		tween.Init();
		tweens.Add(tween);
		if (tween.time <= 0f && tween.delay <= 0f) tween.Step(0f);
	}

	void Init()
	{
		if (args.ContainsKey("time")) time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype")) easeType = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
		if (args.ContainsKey("looptype")) loopType = args["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
		isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		orientToPath = args.ContainsKey("orienttopath") && (bool)args["orienttopath"];
		switch (type)
		{
			case "move":
				Vector3 from = isLocal ? transform.localPosition : transform.position;
				List<Vector3> list = new List<Vector3> { from };
				if (args["path"] is Vector3[] path) list.AddRange(path);
				else if (args["path"] is Transform[] tpath)
					foreach (Transform t in tpath) list.Add(isLocal ? t.localPosition : t.position);
				else if (args["position"] is Transform tp) list.Add(isLocal ? tp.localPosition : tp.position);
				else list.Add(Axes(args["position"] is Vector3 v ? v : from));
				points = list.ToArray();
				break;
			case "rotate":
				Vector3 start = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				Vector3 end = args["rotation"] is Transform tr ? (isLocal ? tr.localEulerAngles : tr.eulerAngles)
					: Axes(args["rotation"] is Vector3 r ? r : start);
				// The short way round on each axis.
				end = new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x), start.y + Mathf.DeltaAngle(start.y, end.y), start.z + Mathf.DeltaAngle(start.z, end.z));
				points = new[] { start, end };
				break;
			default:
				fromValue = args["from"];
				toValue = args["to"];
				break;
		}
	}

	/// <summary>The goal with the "x", "y", "z" keys (when given) in place of its parts.</summary>
	Vector3 Axes(Vector3 v)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Update()
	{
		if (stopped) return;
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		Step(Time.deltaTime);
	}

	void Step(float deltaTime)
	{
		runningTime += deltaTime;
		float percent = time > 0f ? Mathf.Clamp01(runningTime / time) : 1f;
		Apply(Ease(reverse ? 1f - percent : percent));
		if (percent < 1f) return;

		if (loopType == LoopType.none) Dispose();
		else
		{
			runningTime = 0f;
			if (loopType == LoopType.pingPong) reverse = !reverse;
		}
		Callback("oncomplete");
	}

	void Apply(float t)
	{
		if (type == "value")
		{
			object value = Lerp(fromValue, toValue, t);
			if (value != null) Callback("onupdate", value);
			return;
		}
		int last = points.Length - 1;
		float scaled = t * last;
		int i = Mathf.Min(Mathf.FloorToInt(scaled), last - 1);
		Vector3 p = Vector3.LerpUnclamped(points[i], points[i + 1], scaled - i);
		if (type == "rotate")
		{
			if (isLocal) transform.localEulerAngles = p; else transform.eulerAngles = p;
			return;
		}
		Vector3 before = isLocal ? transform.localPosition : transform.position;
		if (isLocal) transform.localPosition = p; else transform.position = p;
		Vector3 moved = (isLocal ? transform.localPosition : transform.position) - before;
		if (orientToPath && moved.sqrMagnitude > 1e-10f)
		{
			if (isLocal && transform.parent != null) moved = transform.parent.TransformDirection(moved);
			transform.rotation = Quaternion.LookRotation(moved);
		}
	}

	static object Lerp(object from, object to, float t)
	{
		if (from is Vector3 v0 && to is Vector3 v1) return Vector3.LerpUnclamped(v0, v1, t);
		if (from is Vector2 w0 && to is Vector2 w1) return w0 + (w1 - w0) * t;
		if (from == null || to == null) return null;
		float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
		return a + (b - a) * t;
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f + (t - 1f) * (t - 1f) * (t - 1f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
			default: return t;
		}
	}

	void Callback(string key) { Callback(key, args[key + "params"]); }

	void Callback(string key, object param)
	{
		string message = args[key] as string;
		if (string.IsNullOrEmpty(message)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		if (target == null) return;
		if (param != null) target.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		stopped = true;
		tweens.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		stopped = true;
		tweens.Remove(this);
	}
}
