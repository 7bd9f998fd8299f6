// Stand-in for Unity's engine (UnityEngine): GameObject (components, activation, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true, dontDestroy, asset;
		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag not defined in the project is
		/// set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			EngineHost.objects.Add(this);
			EngineHost.comps.Add(t);
		}
		internal GameObject(string name, bool bare) { this.name = name; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!activeFlag || destroyed) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return EngineHost.AddComponent(this, type); }

		public T GetComponent<T>() { return transform.GetComponent<T>(); }
		public Component GetComponent(Type type) { return transform.GetComponent(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return transform.GetComponentInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && EngineHost.Send((MonoBehaviour)c, methodName, value)) got = true;
			// The error goes to standard error here, not to Unity's console.
			if (!got && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}
}
