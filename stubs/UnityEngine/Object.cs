// Stand-in for Unity's engine (UnityEngine): Object (null-equality of destroyed objects, Instantiate, Destroy).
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

		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.pendingDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			// A child object is silently ignored here; Unity also keeps only root objects but logs
			// a warning.
			if (go != null && go.transform.parent == null) go.dontDestroy = true;
		}

		public static Object Instantiate(Object original) { return EngineHost.Clone(original); }
	}
}
