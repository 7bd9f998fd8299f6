// Stand-in for Unity's engine (UnityEngine): legacy Animation, AnimationClip, AnimationState (time advances to the clip length).
using System.Collections.Generic;
using System;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>
		/// Settable, 1 second by default; Unity's length is read-only and comes from the clip data.
		/// </summary>
		public float length = 1f;
	}

	public class AnimationState
	{
		internal AnimationClip c;
		internal bool playing;
		internal string name;
		public float time;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s != null) return s;
				AnimationClip c = clip != null && clip.name == name ? clip : clips.Find(x => x != null && x.name == name);
				if (c == null) return null;
				s = new AnimationState { c = c, name = name };
				states.Add(s);
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) { c.name = newName; clips.Add(c); }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool Play()
		{
			AnimationState s = clip == null ? null : this[clip.name];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s) { o.playing = false; o.time = 0f; }
			if (!s.playing && s.time >= s.c.length) s.time = 0f;
			s.playing = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0f; } }

		internal override void Activated(bool on)
		{
			if (on) { if (playAutomatically) Play(); }
			else Stop();
		}
		internal void Tick(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing) continue;
				s.time += dt;
				// Every clip ends as in Unity's Once wrap mode, since nothing here loops it.
				if (s.time >= s.c.length) { s.playing = false; s.time = 0f; }
			}
		}
	}
}
