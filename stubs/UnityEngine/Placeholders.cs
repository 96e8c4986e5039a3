// Stand-in for the Unity engine: serialized-field placeholders.
//
// STAND-IN BEHAVIOUR. Unity fills a component's serialized fields from the prefab or scene it comes from;
// prefabs and scenes are not written here, so when a MonoBehaviour is added (before its Awake) each of its
// null instance fields that is public or [SerializeField] (not [NonSerialized], not static) and whose type
// is a UnityEngine.Object type gets a blank:
//   - a component type: a child GameObject named after the field, carrying that component (added through
//     AddComponent, so its Awake runs and its own fields are filled the same way, down to MaxDepth levels);
//     Collider gives a BoxCollider, Renderer a MeshRenderer; Component/Behaviour/MonoBehaviour stay null;
//   - GameObject: a child GameObject named after the field; Transform: that child's transform;
//   - Texture, Material, AudioClip, Font, TextAsset...: a blank instance named after the field;
//   - an array of such a type: ArrayLength elements (the game's largest fixed index on such arrays is 4);
//   - a List<T> of such a type: an empty list (as Unity's serializer gives).
// Components made at MaxDepth get no placeholders of their own (this stops the recursion).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Placeholders
	{
		internal const int MaxDepth = 3;
		internal const int ArrayLength = 8;
		static int depth;

		internal static void Fill(MonoBehaviour mb)
		{
			mb.enginePlaceholderDepth = depth;
			if (depth >= MaxDepth) return;
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialization.IsSerialized(f) || f.GetValue(mb) != null) continue;
					Type ft = f.FieldType;
					if (typeof(Object).IsAssignableFrom(ft))
						f.SetValue(mb, Make(mb, ft, f.Name));
					else if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(ft.GetElementType()))
					{
						Array array = Array.CreateInstance(ft.GetElementType(), ArrayLength);
						for (int i = 0; i < ArrayLength; i++) array.SetValue(Make(mb, ft.GetElementType(), f.Name + i), i);
						f.SetValue(mb, array);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
						f.SetValue(mb, Activator.CreateInstance(ft));
				}
			}
		}

		static object Make(MonoBehaviour owner, Type type, string name)
		{
			if (type == typeof(GameObject)) return NewChild(owner, name);
			if (type == typeof(Transform)) return NewChild(owner, name).transform;
			if (typeof(Component).IsAssignableFrom(type))
			{
				Type concrete = Concrete(type);
				if (concrete == null) return null;
				GameObject child = NewChild(owner, name);
				int saved = depth;
				depth = owner.enginePlaceholderDepth + 1;
				try { return child.AddComponent(concrete); }
				finally { depth = saved; }
			}
			if (type.IsAbstract) return null;
			Object blank;
			if (type == typeof(Texture) || type == typeof(Texture2D)) blank = new Texture2D(1, 1);
			else if (type == typeof(Material)) blank = new Material(Shader.Find("Diffuse"));
			else if (type == typeof(AudioClip)) blank = AudioClip.Blank(name);
			else if (type == typeof(TextAsset)) blank = new TextAsset("");
			else
			{
				try { blank = (Object)Activator.CreateInstance(type, true); }
				catch (Exception) { return null; }
			}
			blank.name = name;
			return blank;
		}

		static GameObject NewChild(MonoBehaviour owner, string name)
		{
			GameObject child = new GameObject(name, owner.engineObject.isAsset);
			child.transform.SetParent(owner.transform, false, false);
			return child;
		}

		/// <summary>The type AddComponent can make for a field or a RequireComponent of this type.</summary>
		internal static Type Concrete(Type type)
		{
			if (type == typeof(Collider)) return typeof(BoxCollider);
			if (type == typeof(Renderer)) return typeof(MeshRenderer);
			if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type.IsAbstract) return null;
			return type;
		}
	}

	/// <summary>Unity's rule for which fields are serialized (kept in prefabs, copied by Instantiate).</summary>
	static class Serialization
	{
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}
	}
}
