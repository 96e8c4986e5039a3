// Stand-in for the Unity engine: the frame loop that Unity's player runs, as one static entry point for the
// host and the tests. One Step is one frame: Start for new components, Update, due Invoke calls, coroutines,
// LateUpdate, FixedUpdate (once a frame), end-of-frame coroutines, then the Destroy calls that are due and a
// requested level load. Life-cycle methods and messages are found by reflection, public or private,
// declared on the class or a base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static AsyncOperation pendingLevelOperation;
		static string dataFolder;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public float rate;
			public bool cancelled;
		}

		/// <summary>Root folder of Application.persistentDataPath/dataPath/temporaryCachePath and of the
		/// PlayerPrefs file; default "run" under the current directory.</summary>
		public static string DataFolder
		{
			get { return dataFolder ?? Path.Combine(Directory.GetCurrentDirectory(), "run"); }
			set { dataFolder = value; }
		}

		/// <summary>Set by Application.Quit; cleared by Reset.</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>Every live GameObject of the scene (prefab assets from Resources are not in the scene).</summary>
		public static IEnumerable<GameObject> Objects
		{
			get
			{
				List<GameObject> live = new List<GameObject>(objects.Count);
				foreach (GameObject go in objects) if (!go.engineDestroyed) live.Add(go);
				return live;
			}
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float seconds)
		{
			Time.Advance(seconds);
			Input.NextFrame();
			foreach (MonoBehaviour mb in Snapshot())
			{
				if (!IsLive(mb) || mb.engineStarted) continue;
				mb.engineStarted = true;
				if (CallLifeCycle(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
			}
			RunPhase("Update");
			RunInvokes();
			RunCoroutines(false);
			RunPhase("LateUpdate");
			RunPhase("FixedUpdate");
			RunCoroutines(true);
			RunDestroys();
			if (pendingLevel != null) LoadPendingLevel();
			objects.RemoveAll(o => o.engineDestroyed);
			behaviours.RemoveAll(b => b.engineDestroyed);
		}

		/// <summary>Runs frames of the given length until that much game time has passed.</summary>
		public static void Run(float seconds, float frame = 0.05f)
		{
			if (frame <= 0f) throw new ArgumentOutOfRangeException("frame");
			double left = seconds;
			while (left > 1e-6)
			{
				float dt = (float)Math.Min(frame, left);
				Step(dt);
				left -= dt;
			}
		}

		/// <summary>Destroys every object at once and clears time, pending invokes, coroutines, level loads, input
		/// and cached Resources placeholders; PlayerPrefs are read again from DataFolder when next used.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects)
				if (!go.engineDestroyed && ReferenceEquals(go.transformValue.parentValue, null)) DestroyGameObject(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingLevel = null;
			pendingLevelOperation = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
		}

		/// <summary>A key press: Input.GetKeyDown/GetKey see it in the next frame, GetKeyUp in the frame after.
		/// KeyCode.Mouse0.. press the mouse buttons.</summary>
		public static void PressKey(KeyCode key) { Input.Press(key); }

		public static void SetMousePosition(Vector3 position) { Input.mousePositionValue = position; }

		/// <summary>The touches Input reports in the next frame only.</summary>
		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

		// ---- objects and life cycle ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void RegisterBehaviour(MonoBehaviour mb) { behaviours.Add(mb); }

		static MonoBehaviour[] Snapshot() { return behaviours.ToArray(); }

		static bool IsLive(MonoBehaviour mb) { return mb.engineLive && !mb.engineDestroyed && mb.engineEnabled && mb.engineObject.activeInHierarchy; }

		static void RunPhase(string method)
		{
			foreach (MonoBehaviour mb in Snapshot())
				if (mb.engineStarted && IsLive(mb)) CallLifeCycle(mb, method);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (Object.IsNull(go)) throw new NullReferenceException("AddComponent on a destroyed GameObject");
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add a component of type " + type);
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (needed != null && go.GetComponent(needed) == null)
					{
						Type concrete = Placeholders.Concrete(needed);
						if (concrete != null) AddComponent(go, concrete);
					}
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			c.engineObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (!go.isAsset) behaviours.Add(mb);
				Placeholders.Fill(mb);
				Wake(mb);
			}
			return c;
		}

		/// <summary>Awake (once) then OnEnable, for a behaviour that is enabled on an active object.</summary>
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.engineDestroyed || ReferenceEquals(mb.engineObject, null) || !mb.engineObject.activeInHierarchy) return;
			if (!mb.engineAwoken)
			{
				mb.engineAwoken = true;
				CallLifeCycle(mb, "Awake");
				if (mb.engineDestroyed || !mb.engineObject.activeInHierarchy) return;
			}
			if (mb.engineEnabled && !mb.engineLive)
			{
				mb.engineLive = true;
				CallLifeCycle(mb, "OnEnable");
			}
		}

		internal static void Sleep(MonoBehaviour mb)
		{
			if (!mb.engineLive) return;
			mb.engineLive = false;
			CallLifeCycle(mb, "OnDisable");
		}

		/// <summary>Wakes the behaviours of an object that has become active, and of its active children.</summary>
		internal static void Activate(GameObject go, bool unused)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Wake(mb);
			foreach (Transform child in go.transformValue.children.ToArray())
				if (child.gameObject.activeSelfValue) Activate(child.gameObject, unused);
		}

		/// <summary>OnDisable for the behaviours of an object that has become inactive (and its children); their
		/// coroutines stop, as in Unity.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Sleep(mb);
					StopCoroutines(mb, x => true);
				}
			foreach (Transform child in go.transformValue.children.ToArray())
				if (child.gameObject.activeSelfValue) Deactivate(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + Math.Max(0f, delay)));
		}

		static void RunDestroys()
		{
			double now = Time.timeAsDouble + 1e-6;
			foreach (var pending in pendingDestroys.ToArray())
				if (pending.Value <= now)
				{
					pendingDestroys.Remove(pending);
					DestroyNow(pending.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the Transform component of a GameObject is not allowed; destroy the GameObject instead.");
			else if (obj is Component c) DestroyComponent(c);
			else obj.engineDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Sleep(mb);
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				if (mb.engineAwoken) CallLifeCycle(mb, "OnDestroy");
			}
			c.engineDestroyed = true;
			c.engineObject.components.Remove(c);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			CollectTree(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb)
					{
						Sleep(mb);
						StopCoroutines(mb, x => true);
						CancelInvoke(mb, null);
					}
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.engineAwoken && !mb.engineDestroyed) CallLifeCycle(mb, "OnDestroy");
			Transform parent = go.transformValue.parentValue;
			if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transformValue);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components) c.engineDestroyed = true;
				g.engineDestroyed = true;
			}
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transformValue.children.ToArray()) CollectTree(child.gameObject, into);
		}

		// ---- level loading ----

		internal static AsyncOperation RequestLevel(string name)
		{
			pendingLevel = name;
			pendingLevelOperation = new AsyncOperation();
			return pendingLevelOperation;
		}

		/// <summary>Level scenes are not written: loading one destroys every root object not kept by
		/// DontDestroyOnLoad, then calls OnLevelWasLoaded(int) on the survivors.</summary>
		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			AsyncOperation operation = pendingLevelOperation;
			pendingLevel = null;
			pendingLevelOperation = null;
			foreach (GameObject go in Objects)
				if (!go.engineDestroyed && ReferenceEquals(go.transformValue.parentValue, null) && !go.dontDestroyOnLoad) DestroyGameObject(go);
			int index = Application.SetLoadedLevel(name);
			foreach (MonoBehaviour mb in Snapshot())
			{
				if (mb.engineDestroyed || !mb.engineAwoken || !mb.engineObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(mb.GetType(), "OnLevelWasLoaded", true);
				if (m != null) Call(mb, m, m.GetParameters().Length == 1 ? new object[] { index } : null);
			}
			operation.isDone = true;
		}

		// ---- reflection ----

		/// <summary>Finds an instance method by name on the class or a base class below MonoBehaviour, taking no
		/// parameter (or one, where allowed; the parameterless one is preferred).</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool allowOneParameter) { return FindMethod(type, name, allowOneParameter, false); }

		static MethodInfo FindMethod(Type type, string name, bool allowOneParameter, bool preferOneParameter)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + allowOneParameter + preferOneParameter;
			lock (methodCache)
			{
				if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
				MethodInfo best = null;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int count = m.GetParameters().Length;
						if (count > 1 || (count == 1 && !allowOneParameter)) continue;
						bool preferred = (count == 1) == preferOneParameter;
						if (best == null || (preferred && (best.GetParameters().Length == 1) != preferOneParameter)) best = m;
					}
					if (best != null) break;
				}
				methodCache[key] = best;
				return best;
			}
		}

		static object CallLifeCycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, false);
			return m == null ? null : Call(mb, m, null);
		}

		/// <summary>Calls a game method as Unity does: an exception it throws is logged, not passed on.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + m.DeclaringType.Name + ": " + e.Message); }
			return null;
		}

		/// <summary>Calls the method of that name (with no parameter, or with one taking the value) on every
		/// behaviour of the object, disabled ones too; an inactive object receives nothing.</summary>
		internal static bool SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (!Object.IsNull(go) && go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.engineDestroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), methodName, true, hasValue);
					if (m == null) continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = null;
					if (ps.Length == 1)
					{
						Type pt = ps[0].ParameterType;
						args = new[] { hasValue && value != null ? value : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
					}
					Call(mb, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			return received;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (ReferenceEquals(owner.engineObject, null) || !owner.engineObject.activeInHierarchy || owner.engineDestroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && match(c)) c.done = true;
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time,
		/// WaitForEndOfFrame the end of the frame, a nested IEnumerator runs inside it, a Coroutine or an
		/// AsyncOperation is waited for.</summary>
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object yielded = top.Current;
				c.readyFrame = Time.frameCount + 1;
				c.resumeTime = -1;
				c.endOfFrame = false;
				c.waitingFor = null;
				if (yielded is IEnumerator inner) { c.stack.Push(inner); continue; }
				if (yielded is WaitForSeconds wait) c.resumeTime = Time.timeAsDouble + wait.seconds;
				else if (yielded is WaitForEndOfFrame) c.endOfFrame = true;
				else if (yielded is Coroutine || yielded is AsyncOperation) c.waitingFor = yielded;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			double now = Time.timeAsDouble + 1e-6;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.engineDestroyed || !c.owner.engineObject.activeInHierarchy) { c.done = true; continue; }
				if (c.endOfFrame != endOfFrame) continue;
				if (!endOfFrame && Time.frameCount < c.readyFrame) continue;
				if (c.resumeTime >= 0 && now < c.resumeTime) continue;
				if (c.waitingFor is Coroutine other && !other.done) continue;
				if (c.waitingFor is AsyncOperation operation && !operation.isDone) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, due = Time.timeAsDouble + Math.Max(0f, time), rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry e in invokes)
				if (ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName)) e.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry e in invokes)
				if (!e.cancelled && ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName)) return true;
			return false;
		}

		static void RunInvokes()
		{
			double now = Time.timeAsDouble + 1e-6;
			foreach (InvokeEntry e in invokes.ToArray())
			{
				for (int guard = 0; guard < 1000 && !e.cancelled && e.due <= now; guard++)
				{
					if (e.owner.engineDestroyed) { e.cancelled = true; break; }
					if (e.rate > 0f) e.due += e.rate; else e.cancelled = true;
					MethodInfo m = FindMethod(e.owner.GetType(), e.methodName, false);
					if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
					else Call(e.owner, m, null);
				}
			}
			invokes.RemoveAll(e => e.cancelled);
		}
	}
}
