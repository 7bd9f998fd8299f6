// Stand-in for Unity's engine (UnityEngine): ParticleSystem and legacy ParticleEmitter (counts only, nothing drawn).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] double since;

		/// <summary>
		/// Reports one particle while playing and none otherwise, where Unity counts the live
		/// particles.
		/// </summary>
		public int particleCount { get { return playing ? 1 : 0; } }
		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren)) { p.playing = true; p.since = Time.t; }
		}
		public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = false; }
		public void Clear(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = false; }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		internal override void Activated(bool on)
		{
			if (on) Play(false);
			else playing = false;
		}
		internal void Tick() { if (playing && Time.t - since >= duration - 1e-6) playing = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int particleCount { get { return emit && gameObject.activeInHierarchy ? 1 : 0; } }
	}
}
