// Stand-in for the Screen Fader asset: a timed fade (unscaled time) that raises FadeFinish when it ends.
using System;
using UnityEngine;
using ScreenFaderComponents.Events;

public class Fader : MonoBehaviour
{
	public enum FadeState { None, FadingIn, In, FadingOut, Out }

	// The state a caller waits for; compared with Instance.State when FadeFinish fires.
	public static FadeState current_state = FadeState.None;

	static Fader instance;
	public static Fader Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Fader");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Fader>();
			}
			return instance;
		}
	}

	public FadeState State = FadeState.None;
	public event EventHandler<FadeEventArgs> FadeFinish;

	float duration;
	float elapsed;

	public static void Reset()
	{
		instance = null;
		current_state = FadeState.None;
	}

	void Awake()
	{
		if (instance == null) instance = this;
	}

	// Fades the screen to black.
	public void FadeIn(float seconds)
	{
		Begin(FadeState.FadingIn, seconds);
	}

	// Fades the black away.
	public void FadeOut(float seconds)
	{
		Begin(FadeState.FadingOut, seconds);
	}

	void Begin(FadeState state, float seconds)
	{
		State = state;
		duration = seconds;
		elapsed = 0f;
	}

	void Update()
	{
		if (State != FadeState.FadingIn && State != FadeState.FadingOut)
			return;
		elapsed += Time.unscaledDeltaTime;
		if (duration > 0f && elapsed < duration)
			return;
		State = State == FadeState.FadingIn ? FadeState.In : FadeState.Out;
		if (FadeFinish != null)
			FadeFinish(this, new FadeEventArgs());
	}
}

namespace ScreenFaderComponents.Events
{
	public class FadeEventArgs : EventArgs { }
}
