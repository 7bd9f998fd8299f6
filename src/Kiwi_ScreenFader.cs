using UnityEngine;

public class Kiwi_ScreenFader : MonoBehaviour
{
	public enum KIND
	{
		FADE_OUT,
		FADE_IN,
	}

	public static Kiwi_ScreenFader Instance;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// current_state is the state the fade heads for, so KiwiDefines.FadeFinish fires when it ends.
	/// </summary>
	public void Play(KIND kind, float seconds)
	{
		if (kind == KIND.FADE_IN)
		{
			Fader.current_state = Fader.FadeState.In;
			Fader.Instance.FadeIn(seconds);
		}
		else
		{
			Fader.current_state = Fader.FadeState.Out;
			Fader.Instance.FadeOut(seconds);
		}
	}
}
