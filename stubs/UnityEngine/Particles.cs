// Stand-in for Unity's engine (UnityEngine): ParticleSystem and legacy ParticleEmitter (counts only, nothing drawn).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool playOnAwake = true;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] double since;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public int particleCount { get { return playing ? 1 : 0; } }
		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren)) { p.playing = true; p.since = Time.t; }
		}
		public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = false; }
		public void Clear(bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = false; }
		public void Pause(bool withChildren = true) { Stop(withChildren); }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		internal override void Activated(bool on)
		{
			if (on && playOnAwake) Play(false);
			if (!on) playing = false;
		}
		internal void Tick() { if (playing && Time.t - since >= duration - 1e-6) playing = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int particleCount { get { return emit && gameObject.activeInHierarchy ? 1 : 0; } }
		public void ClearParticles() { }
		public void Emit() { }
	}
}
