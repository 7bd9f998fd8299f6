// Stand-in for Unity's engine (UnityEngine): Transform and RectTransform (parent chain; rotation stored, not applied).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lpos, lscale = Vector3.one, leuler;
		internal Transform p;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return leuler; } set { leuler = Norm(value); } }
		public Quaternion localRotation { get { return Quaternion.Euler(leuler); } set { leuler = value.eulerAngles; } }
		public Vector3 eulerAngles
		{
			get { return p == null ? leuler : Norm(p.eulerAngles + leuler); }
			set { leuler = p == null ? Norm(value) : Norm(value - p.eulerAngles); }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public Vector3 position
		{
			get { return p == null ? lpos : p.position + Vector3.Scale(p.lossyScale, lpos); }
			set { lpos = p == null ? value : Div(value - p.position, p.lossyScale); }
		}
		public Vector3 lossyScale { get { return p == null ? lscale : Vector3.Scale(p.lossyScale, lscale); } }

		static Vector3 Norm(Vector3 e) { return new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f)); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Transform parent { get { return p; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == this) return;
			for (Transform t = parent; t != null; t = t.p) if (t == this) return;
			Vector3 wpos = position, wscale = lossyScale, weuler = eulerAngles;
			if (p != null) p.children.Remove(this);
			p = parent;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wpos;
				lscale = p == null ? wscale : Div(wscale, p.lossyScale);
				eulerAngles = weuler;
			}
			EngineHost.Refresh(gameObject);
		}

		public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Rotate(Vector3 eulers) { localEulerAngles = leuler + eulers; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition, anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
