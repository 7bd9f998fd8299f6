// Stand-in for Unity's engine (UnityEngine): 2D colliders; the trigger pass lives in EngineHost.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual bool Box(out Vector2 center, out Vector2 half) { center = half = Vector2.zero; return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override bool Box(out Vector2 center, out Vector2 half)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			center = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			half = new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
			return true;
		}
	}
}
