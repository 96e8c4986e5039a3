// Stand-in for the Unity engine: GameObject, a named node that holds a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformValue;
		internal bool activeSelfValue = true;
		/// <summary>A prefab asset (from Resources.Load): outside the scene, no life-cycle calls.</summary>
		internal bool isAsset;
		internal bool dontDestroyOnLoad;
		string tagValue = "Untagged";

		public GameObject() : this("New Game Object", false) { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			objectName = name;
			isAsset = asset;
			transformValue = new Transform();
			transformValue.engineObject = this;
			this.components.Add(transformValue);
			if (!asset) Engine.Register(this);
		}

		public Transform transform { get { return transformValue; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any int is kept as the layer in this stub, unlike Unity, which rejects a layer outside 0
		/// to 31 with an error.
		/// </summary>
		public int layer { get; set; }

		/// <summary>
		/// Any string is stored as the tag here, and null becomes "Untagged", unlike Unity, which
		/// throws a UnityException for a tag that is not defined in the Tag Manager.
		/// </summary>
		public string tag { get { return tagValue; } set { tagValue = value ?? "Untagged"; } }

		public bool CompareTag(string tag) { return tagValue == tag; }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (engineDestroyed || isAsset || !activeSelfValue) return false;
				Transform p = transformValue.parentValue;
				return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
			}
		}

		[Obsolete("use activeSelf / SetActive")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public bool isStatic { get; set; }

		/// <summary>
		/// A destroyed object ignores SetActive here, whereas Unity throws a
		/// MissingReferenceException.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelfValue == value || engineDestroyed) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) Engine.Activate(this, false); else Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.engineDestroyed && c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.engineDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.engineDestroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			GetComponents(list);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in components)
				if (!c.engineDestroyed && c is T t) results.Add(t);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in components)
				if (!c.engineDestroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, c => { if (c is T t) list.Add(t); });
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			result.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(this, includeInactive, c => { if (type.IsInstanceOfType(c)) list.Add(c); });
			return list.ToArray();
		}

		static void Collect(GameObject go, bool includeInactive, Action<Component> add)
		{
			if (go.engineDestroyed || (!includeInactive && !go.activeInHierarchy)) return;
			foreach (Component c in go.components.ToArray())
				if (!c.engineDestroyed) add(c);
			foreach (Transform child in go.transformValue.children.ToArray())
				Collect(child.gameObject, includeInactive, add);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformValue; !ReferenceEquals(t, null); t = t.parentValue)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transformValue; !ReferenceEquals(t, null); t = t.parentValue)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component found = t.gameObject.GetComponent(type);
				if (found != null) return found;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			for (Transform t = transformValue; !ReferenceEquals(t, null); t = t.parentValue)
				if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = Broadcast(this, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string methodName, object parameter)
		{
			if (!go.activeInHierarchy) return false;
			bool received = Engine.SendMessage(go, methodName, parameter, parameter != null, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in go.transformValue.children.ToArray())
				received |= Broadcast(child.gameObject, methodName, parameter);
			return received;
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = transformValue; !ReferenceEquals(t, null); t = t.parentValue)
				received |= Engine.SendMessage(t.gameObject, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Finds an active object by name, or by a path "parent/child" from a root object.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0)
				{
					if (go.objectName == path && (!fromRoot || ReferenceEquals(go.transformValue.parentValue, null))) return go;
					continue;
				}
				if (!ReferenceEquals(go.transformValue.parentValue, null) && fromRoot) continue;
				if (go.objectName != path.Substring(0, slash)) continue;
				Transform found = go.transformValue.Find(path.Substring(slash + 1));
				if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, so FindWithTag gives null, unlike
		/// Unity, which throws a UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy && go.tagValue == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
