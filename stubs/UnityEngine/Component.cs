// Stand-in for the Unity engine: Component (a part of a GameObject) and Behaviour (a component that can be
// enabled/disabled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return ReferenceEquals(go, null) ? null : go.transformValue; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string tag) { return go.CompareTag(tag); }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Component GetComponent(string type) { return go.GetComponent(type); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public void GetComponents<T>(List<T> results) { go.GetComponents(results); }

		public Component[] GetComponents(Type type) { return go.GetComponents(type); }

		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }

		public Component GetComponentInChildren(Type t, bool includeInactive) { return go.GetComponentInChildren(t, includeInactive); }

		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { go.GetComponentsInChildren(includeInactive, result); }

		public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }

		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return go.GetComponentsInChildren(t, includeInactive); }

		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }

		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }

		public T[] GetComponentsInParent<T>(bool includeInactive) { return go.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }

		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }

		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }

		public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }

		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		/// <summary>Enabling/disabling an awake behaviour on an active object calls OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb) { if (value) Engine.Wake(mb); else Engine.Sleep(mb); }
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && !ReferenceEquals(go, null) && go.activeInHierarchy; } }
	}
}
