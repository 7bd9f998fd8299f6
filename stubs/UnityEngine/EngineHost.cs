// Stand-in for Unity's engine (UnityEngine): EngineHost, the driver that runs frames and the object lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> objects = new List<GameObject>();      // live scene objects, in creation order
		internal static List<Component> comps = new List<Component>();          // their components, in creation order
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static Dictionary<long, BoxCollider2D[]> contacts = new Dictionary<long, BoxCollider2D[]>();
		static double fixedAcc;
		static string prefsFolder;

		/// <summary>
		/// Every frame lasts exactly this long, scaled by Time.timeScale, whereas Unity's frame
		/// time follows the real clock.
		/// </summary>
		public static float FrameTime = 1f / 60f;
		public static List<Exception> Exceptions = new List<Exception>();   // exceptions thrown by messages (Unity logs and goes on)

		public static string PrefsFolder
		{
			get { return prefsFolder; }
			set { prefsFolder = value; PlayerPrefs.Load(); }
		}

		public static void Reset()
		{
			foreach (Component c in comps) c.destroyed = true;
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (GameObject g in prefabs.Values) MarkTree(g);
			objects.Clear(); comps.Clear(); routines.Clear(); pendingDestroy.Clear();
			scenes.Clear(); prefabs.Clear(); pressed.Clear(); Input.down.Clear(); contacts.Clear();
			fixedAcc = 0; Exceptions.Clear();
			GUI.labels.Clear();
			Time.Reset();
			prefsFolder = null; PlayerPrefs.Clear();
			Application.Reset();
			Random.InitState(0);
			Handheld.vibrateCount = 0;
			SystemInfo.deviceUniqueIdentifier = SystemInfo.defaultDeviceId;
			Screen.width = 720; Screen.height = 1280;
			SceneManager.Reset();
		}
		static void MarkTree(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) MarkTree(t.gameObject);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// The prefab's tree leaves the scene: it gets no messages and is only copied by Instantiate.
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefabs[path] = prefab;
			if (prefab == null || prefab.asset) return;
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.asset = true;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) { comps.Remove(c); c.live = false; StopRoutines(c as MonoBehaviour); }
			}
			Transform r = prefab.transform;
			if (r.p != null) { r.lpos = r.position; r.lscale = r.lossyScale; r.p.children.Remove(r); r.p = null; }
		}

		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static List<GameObject> Roots() { return objects.Where(g => !g.destroyed && g.transform.parent == null).ToList(); }
		public static GameObject Find(string name) { return objects.FirstOrDefault(g => !g.destroyed && g.name == name); }

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.gameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
		}
		public static void ApplicationQuit() { foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit", null); }

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Seconds(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			Frames(Math.Max(n, seconds > 0 ? 1 : 0));
		}

		public static void Frame()
		{
			Time.frames++;
			Input.down = new HashSet<KeyCode>(pressed);
			pressed.Clear();
			GUI.labels.Clear();
			Time.udt = FrameTime;
			Time.dt = FrameTime * Time.timeScale;
			Time.ut += Time.udt;
			Time.t += Time.dt;

			for (int pass = 0; pass < 10; pass++)
			{
				MonoBehaviour[] starting = Behaviours().Where(b => b.live && !b.started).ToArray();
				if (starting.Length == 0) break;
				foreach (MonoBehaviour b in starting)
					if (b.live && !b.started && !b.destroyed) { b.started = true; Send(b, "Start", null); }
			}

			fixedAcc += Math.Min(Time.dt, Time.maximumDeltaTime);
			while (Time.fixedDeltaTime > 0 && fixedAcc >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAcc -= Time.fixedDeltaTime;
				Time.ft += Time.fixedDeltaTime;
				Time.inFixed = true;
				try { Phase("FixedUpdate"); Triggers(); }
				finally { Time.inFixed = false; }
			}

			Phase("Update");
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.owner.gameObject.activeInHierarchy && co.Ready()) co.Step();
			routines.RemoveAll(c => c.done);
			foreach (Component c in comps.ToArray())
			{
				if (c.destroyed || !c.live) continue;
				if (c is Animation) ((Animation)c).Tick(Time.dt);
				else if (c is ParticleSystem) ((ParticleSystem)c).Tick();
			}
			Phase("LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it once for each GUI event, so
			// layout and repaint each get their own call.
			foreach (MonoBehaviour b in Behaviours()) if (b.live && !b.destroyed) Send(b, "OnGUI", null);

			Object[] due = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object d in due) DestroyNow(d);
			Input.down.Clear();
		}

		static MonoBehaviour[] Behaviours() { return comps.OfType<MonoBehaviour>().ToArray(); }
		static void Phase(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.live && b.started && !b.destroyed) Send(b, message, null);
		}

		// 2D triggers after each fixed step: enter on the first overlapping step, stay while, exit when parted.
		static void Triggers()
		{
			// Every live BoxCollider2D takes part. Unlike Unity, no isTrigger flag or Rigidbody2D
			// is needed before trigger messages are sent, and no other collider shape is tested.
			List<BoxCollider2D> cols = comps.OfType<BoxCollider2D>().Where(c => c.live && !c.destroyed).ToList();
			Vector2[] ce = new Vector2[cols.Count], he = new Vector2[cols.Count];
			for (int i = 0; i < cols.Count; i++) cols[i].Box(out ce[i], out he[i]);
			Dictionary<long, BoxCollider2D[]> now = new Dictionary<long, BoxCollider2D[]>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (cols[i].gameObject == cols[j].gameObject) continue;
					// Overlap is an axis-aligned box test, so unlike Unity's physics a rotated box
					// is not followed by its shape. Boxes that only share an edge, such as centres
					// 2 apart with half-widths of 1 each, give no contact.
					if (Math.Abs(ce[i].x - ce[j].x) >= he[i].x + he[j].x || Math.Abs(ce[i].y - ce[j].y) >= he[i].y + he[j].y) continue;
					BoxCollider2D a = cols[i], b = cols[j];
					if (a.id > b.id) { a = cols[j]; b = cols[i]; }
					now[((long)a.id << 32) | (uint)b.id] = new[] { a, b };
				}
			Dictionary<long, BoxCollider2D[]> old = contacts;
			contacts = now;
			foreach (KeyValuePair<long, BoxCollider2D[]> p in now)
				Touch(p.Value, old.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (KeyValuePair<long, BoxCollider2D[]> p in old)
				if (!now.ContainsKey(p.Key)) Touch(p.Value, "OnTriggerExit2D");
		}
		static void Touch(BoxCollider2D[] pair, string message)
		{
			for (int k = 0; k < 2; k++)
			{
				GameObject g = pair[k].gameObject;
				if (g == null || g.destroyed) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) Send((MonoBehaviour)c, message, pair[1 - k]);
			}
		}

		// ---- messages ----
		static Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static MethodInfo FindMessage(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			byName[name] = m;
			return m;
		}
		// Calls the message on the behaviour; false when it has no such method.
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMessage(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator && !b.destroyed && b.gameObject.activeInHierarchy) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return true;
		}
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e);
		}
		internal static void StopRoutines(MonoBehaviour b)
		{
			if (b == null) return;
			foreach (Coroutine c in routines) if (c.owner == b) c.done = true;
		}

		// ---- activation ----
		// Brings every component in the tree up to date with its object's active state and its enabled flag.
		internal static void Refresh(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToArray()) RefreshOne(c);
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}
		internal static void RefreshOne(Component c)
		{
			if (c.destroyed || c.go == null || c.go.asset) return;
			bool act = c.go.activeInHierarchy;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && act && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake", null);
				if (b.destroyed) return;
				act = c.go.activeInHierarchy;
			}
			bool on = act && (!(c is Behaviour) || ((Behaviour)c).enabled);
			if (on != c.live)
			{
				c.live = on;
				if (b != null) Send(b, on ? "OnEnable" : "OnDisable", null);
				else c.Activated(on);
			}
			if (!act) StopRoutines(b);
		}

		// ---- components ----
		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(g, type);
			if (type.IsDefined(typeof(DisallowMultipleComponent), true) && g.GetComponent(type) != null) return null;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.m_Type0) == null) AddComponent(g, r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			if (c is MonoBehaviour) FillSerialized(c, 0);
			g.components.Add(c);
			if (!g.asset) comps.Add(c);
			RefreshOne(c);
			return c;
		}
		static Component ReplaceTransform(GameObject g, Type type)
		{
			Transform old = g.transform;
			if (type.IsInstanceOfType(old)) return old;
			Transform t = (Transform)Activator.CreateInstance(type, true);
			t.go = g; t.lpos = old.lpos; t.lscale = old.lscale; t.leuler = old.leuler; t.p = old.p; t.children = old.children;
			if (t.p != null) t.p.children[t.p.children.IndexOf(old)] = t;
			foreach (Transform ch in t.children) ch.p = t;
			g.components[0] = t;
			int i = comps.IndexOf(old);
			if (i >= 0) comps[i] = t;
			old.destroyed = true;
			return t;
		}

		// What Unity's serializer would store for this field.
		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return SerializableType(f.FieldType);
		}
		static bool SerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (IsList(t)) return SerializableType(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			return IsSerializableClass(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false));
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray;
		}
		static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
		// Null serialized fields of [Serializable] class, List<> or array type get empty instances.
		static void FillSerialized(object o, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(o.GetType(), typeof(MonoBehaviour)))
			{
				if (!Serialized(f)) continue;
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null)
				{
					try
					{
						if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
						else if (IsList(t) || IsSerializableClass(t)) v = Activator.CreateInstance(t, true);
					}
					catch (MissingMethodException) { }
					if (v != null) f.SetValue(o, v);
				}
				if (v != null && IsSerializableClass(t)) FillSerialized(v, depth + 1);
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(src, map, made);
			root.name = src.name + "(Clone)";
			root.transform.lpos = src.transform.position;
			root.transform.leuler = src.transform.eulerAngles;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component) CopyFields((Component)p.Key, (Component)p.Value, map);
			foreach (GameObject g in made) { objects.Add(g); comps.AddRange(g.components); }
			Refresh(root);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject g = new GameObject(src.name, true);
			made.Add(g);
			map[src] = g;
			g.tag = src.tag; g.activeFlag = src.activeFlag;
			foreach (Component c in src.components)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			Transform t = g.transform, st = src.transform;
			t.lpos = st.lpos; t.lscale = st.lscale; t.leuler = st.leuler;
			foreach (Transform ch in st.children)
			{
				GameObject cg = CloneTree(ch.gameObject, map, made);
				cg.transform.p = t;
				t.children.Add(cg.transform);
			}
			return g;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).on = ((Behaviour)from).on;
			if (from is Transform) return;
			foreach (FieldInfo f in Fields(from.GetType(), typeof(Component)))
			{
				if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
				bool engine = f.DeclaringType.Namespace != null && f.DeclaringType.Namespace.StartsWith("UnityEngine") && f.DeclaringType.Assembly == typeof(Object).Assembly;
				if (engine ? (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false)) : !Serialized(f)) continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
			}
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (IsList(t))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
				return n;
			}
			if (IsSerializableClass(t) && depth < 7)
			{
				object n;
				try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { return v; }
				foreach (FieldInfo f in Fields(t, null))
					if (Serialized(f)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		// ---- destruction ----
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject g = obj as GameObject;
			if (g != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Gather(g, tree);
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray())
						if (c.live && !c.destroyed) { c.live = false; if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnDisable", null); else c.Activated(false); }
				foreach (GameObject x in tree)
				{
					foreach (Component c in x.components.ToArray()) Kill(c);
					x.destroyed = true;
					objects.Remove(x);
				}
				if (g.transform.p != null) g.transform.p.children.Remove(g.transform);
				return;
			}
			Component k = obj as Component;
			if (k == null) { obj.destroyed = true; return; }
			// A Transform is left in place with no message, where Unity also keeps it but logs an
			// error.
			if (k is Transform) return;
			if (k.live) { k.live = false; if (k is MonoBehaviour) Send((MonoBehaviour)k, "OnDisable", null); else k.Activated(false); }
			Kill(k);
			k.go.components.Remove(k);
		}
		static void Gather(GameObject g, List<GameObject> tree)
		{
			tree.Add(g);
			foreach (Transform t in g.transform.children) Gather(t.gameObject, tree);
		}
		static void Kill(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken) Send(b, "OnDestroy", null);
			StopRoutines(b);
			c.destroyed = true;
			comps.Remove(c);
		}
	}
}
