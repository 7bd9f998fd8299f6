// Stand-in for Unity's engine (UnityEngine): Object (null-equality of destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string objName = "";

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			Object o = other as Object;
			return o != null && this == o;
		}
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.t + t));
		}
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null && go.transform.parent == null) go.dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, false); }
		public static Object Instantiate(Object original, Transform parent) { return EngineHost.Clone(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return EngineHost.Clone(original, parent, instantiateInWorldSpace); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = EngineHost.Clone(original, null, false);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (go is T) list.Add((T)(Object)go);
				foreach (Component c in go.components) if (c is T) list.Add((T)(Object)c);
			}
			return list.ToArray();
		}
	}
}
