// Stand-in for the DOTween asset: DOShakePosition on a Transform, run by a hidden behaviour on its object.
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener { }

	public static class ShortcutExtensions
	{
		// Shakes localPosition within strength for duration (scaled time), fading out, then puts it back. Snapping is not modelled.
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			ShakeRunner r = target.gameObject.GetComponent<ShakeRunner>();
			if (r == null) r = target.gameObject.AddComponent<ShakeRunner>();
			r.Begin(duration, strength, Mathf.Max(1, Mathf.RoundToInt(vibrato * duration)));
			return new Tweener();
		}
	}

	// One shake at a time per object; a new shake restarts from the same resting position.
	internal class ShakeRunner : MonoBehaviour
	{
		bool mRunning;
		Vector3 mBase, mOffset, mStrength;
		float mTime, mDuration;
		int mShakes, mStep = -1;

		public void Begin(float duration, Vector3 strength, int shakes)
		{
			if (!mRunning) mBase = transform.localPosition;
			mRunning = true;
			mDuration = duration; mStrength = strength; mShakes = shakes;
			mTime = 0f; mStep = -1;
			enabled = true;
		}

		void Update()
		{
			if (!mRunning) { enabled = false; return; }
			mTime += Time.deltaTime;
			if (mTime >= mDuration) { Stop(); return; }
			int step = (int)(mTime / mDuration * mShakes);
			if (step != mStep)
			{
				// Each step swings to the other side by a random part of the strength.
				mStep = step;
				float side = step % 2 == 0 ? 1f : -1f;
				mOffset = new Vector3(mStrength.x * side * Random.Range(0.5f, 1f), mStrength.y * side * Random.Range(0.5f, 1f), mStrength.z * side * Random.Range(0.5f, 1f));
			}
			transform.localPosition = mBase + mOffset * (1f - mTime / mDuration);
		}

		void OnDisable() { if (mRunning) Stop(); }

		void Stop()
		{
			mRunning = false;
			transform.localPosition = mBase;
			enabled = false;
		}
	}
}
