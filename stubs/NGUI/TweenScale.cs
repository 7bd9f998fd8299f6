// Stand-in for the NGUI asset: TweenScale, ActiveAnimation and AnimationOrTween.Direction.
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
}

// Runs while enabled, in unscaled time (it plays on a paused game), and turns itself off at the end.
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	float mFactor;

	public void ResetToBeginning()
	{
		mFactor = 0f;
		transform.localScale = from;
	}

	public void Play() { enabled = true; }

	void Update()
	{
		mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? Time.unscaledDeltaTime / duration : 1f));
		transform.localScale = Vector3.Lerp(from, to, mFactor);
		if (mFactor >= 1f) enabled = false;
	}
}

public static class ActiveAnimation
{
	// Direction is not modelled: the clip plays forward.
	public static void Play(Animation anim, AnimationOrTween.Direction playDirection)
	{
		if (anim == null) return;
		anim.Play();
	}
}
