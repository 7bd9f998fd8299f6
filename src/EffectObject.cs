/*
 * Tracks the lifetime of one particle effect built from ParticleSystem and legacy ParticleEmitter
 * children. Start caches both kinds, including inactive children, and Update polls their particle
 * counts. Once particles appear after Play, the effect counts as playing; when every count later
 * reaches zero, Stop clears the particles, resets state, restores the rotation and scale saved in
 * Awake, and fires Finish once. A positive liveTime only stops emission, so live particles drain
 * before the zero-count check ends the effect.
 */
using System;
using UnityEngine;

public class EffectObject : MonoBehaviour
{
	public Action<EffectObject> Finish;
	private ParticleSystem[] pss;
	private ParticleEmitter[] pes;
	private bool isEmit;
	[HideInInspector]
	public bool is_dont_destroy;
	[HideInInspector]
	public bool isPlay;
	private Vector3 localEulerAngles;
	private Vector3 localScale;
	[HideInInspector]
	public float liveTime = -1f;

	private void Awake()
	{
		this.localEulerAngles = base.gameObject.transform.localEulerAngles;
		this.localScale = base.gameObject.transform.localScale;
	}

	private void Start()
	{
		if (this.pss == null)
		{
			this.pss = base.gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}
		if (this.pes == null)
		{
			this.pes = base.gameObject.GetComponentsInChildren<ParticleEmitter>(true);
		}
	}

	public void Play()
	{
		this.PlayEmit();
		this.isEmit = false;
	}

	private bool CheckLiveEmit()
	{
		if (this.pss.Length > 0)
		{
			foreach (ParticleSystem particleSystem in this.pss)
			{
				if (particleSystem != null)
				{
					if (particleSystem.particleCount != 0)
					{
						return true;
					}
				}
			}
		}
		if (this.pes.Length > 0)
		{
			foreach (ParticleEmitter particleEmitter in this.pes)
			{
				if (particleEmitter != null)
				{
					if (particleEmitter.particleCount != 0)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	public void PlayEmit()
	{
		// Both arrays stay null until Start runs, so calls made before then return without
		// touching any particle system.
		if (this.pss == null || this.pes == null)
		{
			return;
		}
		foreach (ParticleSystem particleSystem in this.pss)
		{
			if (particleSystem != null)
			{
				particleSystem.Play(true);
			}
		}
		foreach (ParticleEmitter particleEmitter in this.pes)
		{
			if (particleEmitter != null)
			{
				particleEmitter.emit = true;
			}
		}
	}

	public void StopEmit()
	{
		if (this.pss == null || this.pes == null)
		{
			return;
		}
		foreach (ParticleSystem particleSystem in this.pss)
		{
			if (particleSystem != null)
			{
				particleSystem.Stop(true);
			}
		}
		foreach (ParticleEmitter particleEmitter in this.pes)
		{
			if (particleEmitter != null)
			{
				particleEmitter.emit = false;
			}
		}
	}

	public void ClearEmit()
	{
		if (this.pss == null || this.pes == null)
		{
			return;
		}
		foreach (ParticleSystem particleSystem in this.pss)
		{
			if (particleSystem != null)
			{
				particleSystem.Stop(true);
				// Unlike StopEmit, Clear also removes particles that are already alive, so the
				// effect vanishes at once.
				particleSystem.Clear();
			}
		}
		foreach (ParticleEmitter particleEmitter in this.pes)
		{
			if (particleEmitter != null)
			{
				particleEmitter.emit = false;
			}
		}
	}

	private void Update()
	{
        // Update only runs after Start has filled both arrays, so CheckLiveEmit can read them
        // here.
        if (!this.isEmit && this.CheckLiveEmit())
        {
            this.isEmit = true;
            this.isPlay = true;
        }
        if (!this.isPlay)
        {
            return;
        }
        if (!this.CheckLiveEmit())
        {
            this.Stop();
        }
        if (this.liveTime > 0f)
        {
            // Counts down by Defines.timeScale once per frame; the branch runs only while liveTime
            // is positive, so the default of -1 never triggers it.
            this.liveTime -= Defines.timeScale;
            if (this.liveTime <= 0f)
            {
                this.StopEmit();
            }
        }
	}

	private void OnDisable()
	{
		// A pooled object disabled here returns with liveTime 0.01, so on reuse its emission stops
		// as soon as the countdown passes that value, unless liveTime is set first.
		if (!this.is_dont_destroy)
		{
			this.liveTime = 0.01f;
		}
	}

	public void SetRenderQueue(GameObject renderGO = null, RenderQueueModifier.renderType renderType = RenderQueueModifier.renderType.back)
	{
		RenderQueueModifier renderQueueModifier = NGUITools.AddMissingComponent<RenderQueueModifier>(base.gameObject);
		if (renderQueueModifier == null)
		{
			return;
		}
		renderQueueModifier.target = renderGO;
		renderQueueModifier.type = renderType;
		renderQueueModifier.SetWidget(renderGO == null ? null : renderGO.GetComponentInChildren<UIWidget>(true));
	}

	public void Stop()
	{
		this.ClearEmit();
		this.isPlay = false;
		this.isEmit = false;
		this.liveTime = -1f;
		if (this.Finish != null)
		{
			// Finish is cleared after one call, so a later Stop cannot hand the object back to its
			// owner twice.
			this.Finish(this);
			this.Finish = null;
		}
		base.gameObject.transform.localEulerAngles = this.localEulerAngles;
		base.gameObject.transform.localScale = this.localScale;
	}
}
