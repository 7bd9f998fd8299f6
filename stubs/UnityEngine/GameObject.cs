// Stand-in for Unity's engine (UnityEngine): GameObject (components, activation, messages, lookups).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true, dontDestroy, asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			this.components.Add(t);
			EngineHost.objects.Add(this);
			EngineHost.comps.Add(t);
			foreach (Type c in components) AddComponent(c);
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
		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			EngineHost.Refresh(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return EngineHost.AddComponent(this, type); }

		public T GetComponent<T>() { return transform.GetComponent<T>(); }
		public Component GetComponent(Type type) { return transform.GetComponent(type); }
		public T[] GetComponents<T>() { return transform.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return transform.GetComponentInParent<T>(includeInactive); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return transform.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && EngineHost.Send((MonoBehaviour)c, methodName, value)) got = true;
			if (!got && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
				if (!b.destroyed) EngineHost.Send(b, methodName, parameter);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
