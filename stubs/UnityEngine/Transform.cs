// Stand-in for the Unity engine: Transform, the position/rotation/scale of a GameObject in a parent-child
// hierarchy. World values are composed from the local ones up the parent chain (translation, rotation and
// per-axis scale; skew from rotated non-uniform parents is ignored).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds each Transform's local position, rotation, scale, parent link and ordered child list.
	/// World position, rotation and lossyScale are worked out on each read by walking up
	/// parentValue, and the world setters convert back through the parent's inverse. SetParent
	/// moves the transform from one child list to another and recomputes the local values when the
	/// world ones are kept. When the move changes whether the object is active in the hierarchy, it
	/// calls Engine to activate or deactivate it.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPositionValue = Vector3.zero;
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public bool hasChanged { get; set; }

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; hasChanged = true; } }

		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; hasChanged = true; } }

		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; hasChanged = true; } }

		public Vector3 position
		{
			get { return ReferenceEquals(parentValue, null) ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPosition = ReferenceEquals(parentValue, null) ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentValue, null) ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotation = ReferenceEquals(parentValue, null) ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale { get { return ReferenceEquals(parentValue, null) ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return localRotationValue.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (!ReferenceEquals(t.parentValue, null)) t = t.parentValue; return t; } }

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) { SetParent(parent, worldPositionStays, true); }

		internal void SetParent(Transform newParent, bool worldPositionStays, bool callLifeCycle)
		{
			if (ReferenceEquals(newParent, parentValue)) return;
			for (Transform p = newParent; !ReferenceEquals(p, null); p = p.parentValue)
				if (ReferenceEquals(p, this)) { Debug.LogError("Cannot make a Transform a child of itself or of its children."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = engineObject.activeInHierarchy;
			if (!ReferenceEquals(parentValue, null)) parentValue.children.Remove(this);
			parentValue = newParent;
			if (!ReferenceEquals(newParent, null)) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = ReferenceEquals(newParent, null) ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			hasChanged = true;
			if (!callLifeCycle) return;
			bool nowActive = engineObject.activeInHierarchy;
			if (wasActive != nowActive) { if (nowActive) Engine.Activate(engineObject, false); else Engine.Deactivate(engineObject); }
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// A root object always gives 0 here. In Unity it gives its place among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() { return ReferenceEquals(parentValue, null) ? 0 : parentValue.children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			// Root objects are not reordered in this stub, unlike Unity, where this moves a root
			// object among the scene's roots.
			if (ReferenceEquals(parentValue, null)) return;
			List<Transform> list = parentValue.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>Finds a direct child by name, or a descendant by a path "child/grandchild" (inactive ones too).</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform child in current.children)
					if (!child.gameObject.engineDestroyed && child.gameObject.objectName == part) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; !ReferenceEquals(t, null); t = t.parentValue)
				if (ReferenceEquals(t, parent)) return true;
			return false;
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.SetParent(null, true);
		}

		/// <summary>
		/// Enumerates a copy of the child list taken at the start of the loop. Reparenting or
		/// destroying children inside a foreach still visits every child that was there at the
		/// start. Unity's enumerator instead reads the live child list by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localRotationValue * Vector3.Scale(localScaleValue, position) + localPositionValue;
			return ReferenceEquals(parentValue, null) ? p : parentValue.TransformPoint(p);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = ReferenceEquals(parentValue, null) ? position : parentValue.InverseTransformPoint(position);
			p = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
			return new Vector3(Div(p.x, localScaleValue.x), Div(p.y, localScaleValue.y), Div(p.z, localScaleValue.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

		public Vector3 TransformVector(Vector3 vector) { return TransformPoint(vector) - TransformPoint(Vector3.zero); }

		public Vector3 InverseTransformVector(Vector3 vector) { return InverseTransformPoint(vector) - InverseTransformPoint(Vector3.zero); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += ReferenceEquals(relativeTo, null) ? translation : relativeTo.TransformDirection(translation);
		}

		public void Translate(float x, float y, float z, Transform relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotationValue * q;
			else rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }

		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRotation = localRotationValue * q;
			else rotation = q * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}
}
