// Stand-in for Unity's engine (UnityEngine): Transform and RectTransform (parent chain; rotation stored, not applied).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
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
			// Summing Euler angles per axis matches Unity only when the rotations share one axis.
			get { return p == null ? leuler : Norm(p.eulerAngles + leuler); }
			set { leuler = p == null ? Norm(value) : Norm(value - p.eulerAngles); }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public Vector3 position
		{
			// The parent's rotation is not applied to the local offset here, unlike Unity.
			get { return p == null ? lpos : p.position + Vector3.Scale(p.lossyScale, lpos); }
			set { lpos = p == null ? value : Div(value - p.position, p.lossyScale); }
		}
		public Vector3 lossyScale { get { return p == null ? lscale : Vector3.Scale(p.lossyScale, lscale); } }

		static Vector3 Norm(Vector3 e) { return new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f)); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		// Setting the parent keeps the world position, scale and rotation.
		public Transform parent
		{
			get { return p; }
			set
			{
				for (Transform t = value; t != null; t = t.p) if (t == this) return;
				Vector3 wpos = position, wscale = lossyScale, weuler = eulerAngles;
				if (p != null) p.children.Remove(this);
				p = value;
				if (p != null) p.children.Add(this);
				position = wpos;
				lscale = p == null ? wscale : Div(wscale, p.lossyScale);
				eulerAngles = weuler;
				EngineHost.Refresh(gameObject);
			}
		}

		public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }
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

		public void Rotate(Vector3 eulers) { localEulerAngles = leuler + eulers; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
