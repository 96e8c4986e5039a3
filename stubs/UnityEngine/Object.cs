// Stand-in for the Unity engine: the base of every engine object, with Unity's "destroyed object == null"
// rule, Destroy (at frame end), Instantiate (clones a hierarchy), DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId;
		internal readonly int instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
		internal string objectName = "";
		internal bool engineDestroyed;

		public string name
		{
			get { return this is Component c && !ReferenceEquals(c.engineObject, null) ? c.engineObject.objectName : objectName; }
			set { if (this is Component c && !ReferenceEquals(c.engineObject, null)) c.engineObject.objectName = value; else objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }

		public override int GetHashCode() { return instanceId; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.engineDestroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		/// <summary>
		/// allowDestroyingAssets is ignored, so an asset object is destroyed like any other; Unity
		/// refuses to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsNull(go)) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, position, rotation); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, position, rotation); }

		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, null, null); }

		/// <summary>
		/// instantiateInWorldSpace is ignored: the copy always keeps the original's local position,
		/// rotation and scale under the new parent, as the false case does in Unity, whereas Unity
		/// with true keeps the original's world placement instead.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, null, null); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T));
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)found[i];
			return result;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (Component c in go.components)
					if (!c.engineDestroyed && type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}
	}

	/// <summary>Stand-in behaviour: Instantiate copies a GameObject with its hierarchy and components; the
	/// serialized fields (public or [SerializeField]) are copied, references into the copied hierarchy
	/// pointing at the copies, arrays and lists copied element by element.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
			if (ReferenceEquals(sourceGo, null))
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Dictionary<Object, Object> none = new Dictionary<Object, Object>();
				CopyFields(original, copy, none);
				copy.objectName = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			bool asset = parent != null ? parent.gameObject.isAsset : false;
			GameObject root = CopyHierarchy(sourceGo, map, pairs, asset);
			root.objectName = sourceGo.objectName + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false, false);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var pair in pairs) CopyFields(pair.from, pair.to, map);
			if (!asset) Engine.Activate(root, true);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs, bool asset)
		{
			GameObject copy = new GameObject(source.objectName, asset);
			map[source] = copy;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelf;
			Transform st = source.transform, ct = copy.transform;
			ct.localPositionValue = st.localPositionValue;
			ct.localRotationValue = st.localRotationValue;
			ct.localScaleValue = st.localScaleValue;
			map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.engineDestroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.engineObject = copy;
				copy.components.Add(nc);
				if (c is Behaviour b) ((Behaviour)nc).engineEnabled = b.engineEnabled;
				map[c] = nc;
				pairs.Add((c, nc));
				if (!asset && nc is MonoBehaviour mb) Engine.RegisterBehaviour(mb);
			}
			foreach (Transform child in st.children.ToArray())
			{
				if (child.gameObject.engineDestroyed) continue;
				GameObject cc = CopyHierarchy(child.gameObject, map, pairs, asset);
				cc.transform.parentValue = ct;
				ct.children.Add(cc.transform);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Object).Assembly;
				if (standIn && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform))) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (!standIn && !Serialization.IsSerialized(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || depth > 6) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (type.IsValueType || (type.Attributes & TypeAttributes.Serializable) == 0 || type.Assembly == typeof(object).Assembly) return value;
			object copyObj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copyObj, Serialization.IsSerialized(f) ? CopyValue(f.GetValue(value), map, depth + 1) : f.GetValue(value));
			return copyObj;
		}
	}
}
