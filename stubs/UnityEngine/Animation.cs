// Stand-in for Unity's engine (UnityEngine): legacy Animation, AnimationClip, AnimationState (time advances to the clip length).
using System.Collections.Generic;
using System;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal AnimationClip c;
		internal bool playing;
		public float time, speed = 1f, weight = 1f;
		public bool enabled { get { return playing; } set { playing = value; } }
		public WrapMode wrapMode;
		public string name;
		public AnimationClip clip { get { return c; } }
		public float length { get { return c.length; } }
		public float normalizedTime { get { return c.length > 0 ? time / c.length : 0f; } set { time = value * c.length; } }
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s != null) return s;
				AnimationClip c = clip != null && clip.name == name ? clip : clips.Find(x => x != null && x.name == name);
				if (c == null) return null;
				s = new AnimationState { c = c, name = name, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
				states.Add(s);
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) { c.name = newName; clips.Add(c); }
		public int GetClipCount() { return clips.Count; }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = states.Find(x => x.name == name); return s != null && s.playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s) { o.playing = false; o.time = 0f; }
			if (!s.playing && s.time >= s.length) s.time = 0f;
			s.playing = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Sample() { }
		public System.Collections.IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal override void Activated(bool on)
		{
			if (on) { if (playAutomatically) Play(); }
			else Stop();
		}
		internal void Tick(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) continue;
				if (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)
				{
					if (s.wrapMode == WrapMode.ClampForever) { s.time = s.speed >= 0f ? s.length : 0f; continue; }
					s.playing = false;
					s.time = 0f;
				}
			}
		}
	}
}
