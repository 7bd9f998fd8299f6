// Stand-in for Unity's engine (UnityEngine): Component, Behaviour, MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool live;   // enabled and active in hierarchy, as last announced

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		internal override string GetName() { return go == null ? "" : go.name; }
		internal override void SetName(string value) { if (go != null) go.name = value; }
		internal virtual void Activated(bool on) { }

		public T GetComponent<T>() { return go.components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return go.components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(go.transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool inactive, List<T> list)
		{
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform c in t.children.ToArray()) Collect(c, inactive, list);
		}
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) foreach (T c in t.gameObject.components.OfType<T>()) return c;
			return default(T);
		}
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; EngineHost.RefreshOne(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				// The message is printed to standard error here rather than to Unity's console;
				// the null result is the same.
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			EngineHost.routines.Add(co);
			co.Step();
			return co;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int frame;
		internal double until = -1;
		internal Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator root) { this.owner = owner; stack.Push(root); }

		internal bool Ready()
		{
			if (frame >= Time.frames) return false;
			if (waitFor != null && !waitFor.done) return false;
			if (until >= 0 && Time.t + 1e-6 < until) return false;
			return true;
		}

		// Runs the routine until its next yield (nested IEnumerators run inside it).
		internal void Step()
		{
			waitFor = null; until = -1;
			while (!done)
			{
				if (stack.Count == 0) { done = true; return; }
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { EngineHost.Report(e); done = true; return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				frame = Time.frames;
				// Only WaitForSeconds and Coroutine are waited on here. Unity's other yield
				// instructions, such as WaitForFixedUpdate or WaitForEndOfFrame, and any other
				// value resume on the next frame's coroutine pass.
				if (y is WaitForSeconds) until = Time.t + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) waitFor = (Coroutine)y;
				return;
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
