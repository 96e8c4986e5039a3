// Stand-in for the Unity engine: Component (a part of a GameObject) and Behaviour (a component that can be
// enabled/disabled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject engineObject;

		/// <summary>
		/// gameObject returns the owning object even after this component has been destroyed in
		/// this stub, whereas Unity throws a MissingReferenceException when a destroyed component
		/// is used.
		/// </summary>
		public GameObject gameObject { get { return engineObject; } }

		public Transform transform { get { return ReferenceEquals(engineObject, null) ? null : engineObject.transformValue; } }

		public string tag { get { return engineObject.tag; } set { engineObject.tag = value; } }

		public bool CompareTag(string tag) { return engineObject.CompareTag(tag); }

		public T GetComponent<T>() { return engineObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return engineObject.GetComponent(type); }

		public Component GetComponent(string type) { return engineObject.GetComponent(type); }

		public T[] GetComponents<T>() { return engineObject.GetComponents<T>(); }

		public void GetComponents<T>(List<T> results) { engineObject.GetComponents(results); }

		public Component[] GetComponents(Type type) { return engineObject.GetComponents(type); }

		public T GetComponentInChildren<T>() { return engineObject.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return engineObject.GetComponentInChildren<T>(includeInactive); }

		public Component GetComponentInChildren(Type t) { return engineObject.GetComponentInChildren(t); }

		public Component GetComponentInChildren(Type t, bool includeInactive) { return engineObject.GetComponentInChildren(t, includeInactive); }

		public T[] GetComponentsInChildren<T>() { return engineObject.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return engineObject.GetComponentsInChildren<T>(includeInactive); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { engineObject.GetComponentsInChildren(includeInactive, result); }

		public Component[] GetComponentsInChildren(Type t) { return engineObject.GetComponentsInChildren(t); }

		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return engineObject.GetComponentsInChildren(t, includeInactive); }

		public T GetComponentInParent<T>() { return engineObject.GetComponentInParent<T>(); }

		public Component GetComponentInParent(Type t) { return engineObject.GetComponentInParent(t); }

		public T[] GetComponentsInParent<T>() { return engineObject.GetComponentsInParent<T>(); }

		public T[] GetComponentsInParent<T>(bool includeInactive) { return engineObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { engineObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { engineObject.SendMessage(methodName, value); }

		public void SendMessage(string methodName, SendMessageOptions options) { engineObject.SendMessage(methodName, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { engineObject.SendMessage(methodName, value, options); }

		public void BroadcastMessage(string methodName) { engineObject.BroadcastMessage(methodName); }

		public void BroadcastMessage(string methodName, object parameter) { engineObject.BroadcastMessage(methodName, parameter); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { engineObject.BroadcastMessage(methodName, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { engineObject.BroadcastMessage(methodName, parameter, options); }

		public void SendMessageUpwards(string methodName) { engineObject.SendMessageUpwards(methodName); }

		public void SendMessageUpwards(string methodName, object value) { engineObject.SendMessageUpwards(methodName, value); }

		public void SendMessageUpwards(string methodName, SendMessageOptions options) { engineObject.SendMessageUpwards(methodName, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { engineObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool engineEnabled = true;

		/// <summary>Enabling/disabling an awake behaviour on an active object calls OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return engineEnabled; }
			set
			{
				if (engineEnabled == value) return;
				engineEnabled = value;
				if (this is MonoBehaviour mb) { if (value) Engine.Wake(mb); else Engine.Sleep(mb); }
			}
		}

		public bool isActiveAndEnabled { get { return engineEnabled && !ReferenceEquals(engineObject, null) && engineObject.activeInHierarchy; } }
	}
}
