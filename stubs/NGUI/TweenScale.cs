// Stand-in for the NGUI asset: TweenScale, ActiveAnimation and AnimationOrTween.Direction.
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

// Runs while enabled, in unscaled time (it plays on a paused game), and turns itself off at the end.
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	float mFactor;
	float mDir = 1f;

	public void ResetToBeginning()
	{
		mFactor = mDir > 0f ? 0f : 1f;
		transform.localScale = from;
	}

	public void Play(bool forward = true)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * mDir);
		transform.localScale = Vector3.Lerp(from, to, mFactor);
		if ((mDir > 0f && mFactor >= 1f) || (mDir < 0f && mFactor <= 0f)) enabled = false;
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
