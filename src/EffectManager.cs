/*
 * Keeps a shared pool of particle effect objects instantiated from Resources and hands them out
 * for playback. Awake publishes the instance and plays every NAME value once with a short
 * lifetime, so each prefab gets loaded up front. Play asks GetEffect for an inactive pooled copy
 * or a fresh load, positions it, attaches an EffectObject and hooks its Finish callback to
 * FinishEffect. FinishEffect deactivates the object and parks it under the manager, so GetEffect
 * can hand it out again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public enum NAME
	{
		Confetti3DBlast2,
	}

	public GameObject background;
	public string path = "Effect";
	private List<GameObject> pool = new List<GameObject>();
	private static EffectManager instance = null;
	public static EffectManager Instance
	{
		get
		{
			return EffectManager.instance;
		}
	}

	private void Awake()
	{
		EffectManager.instance = this;
		this.preLoad();
	}

	private void OnDestroy()
	{
		this.StopAll();
		this.pool.Clear();
	}

	private void preLoad()
	{
		SoundPlay.isPlay = false;
		Array values = Enum.GetValues(typeof(EffectManager.NAME));
		for (int i = 0; i < values.Length; i++)
		{
			EffectManager.NAME name = (EffectManager.NAME)values.GetValue(i);
			// Each preload copy is placed at z 100 with the background as render target, and the
			// true isPreload flag makes Play cut its liveTime to 0.1.
			this.Play(name, new Vector3(0f, 0f, 100f), this.background, RenderQueueModifier.renderType.back, true);
		}
	}

	private GameObject Load(EffectManager.NAME name)
	{
		// With the default path, Confetti3DBlast2 loads from Effect/Confetti3DBlast2.
		string text = string.Format ("{0}/{1}", path, name);	
		GameObject original =  Resources.Load<GameObject>(text);
		GameObject effect = (GameObject)UnityEngine.Object.Instantiate(original);
		if (effect == null)
		{
			return null;
		}
		// Because the copy is added inactive, GetEffect can find it until Play activates it; the
		// pool only grows until OnDestroy clears it.
		effect.SetActive(false);
		this.pool.Add(effect);
		return effect;
	}

	public Transform GetParent(bool isPreload)
	{
		if (isPreload)
		{
			return base.gameObject.transform;
		}
		return base.gameObject.transform;
	}

	public void SetRenderQueue(GameObject go, GameObject renderGO = null, RenderQueueModifier.renderType renderType = RenderQueueModifier.renderType.back)
	{
		RenderQueueModifier renderQueueModifier = NGUITools.AddMissingComponent<RenderQueueModifier>(go.gameObject);
		renderQueueModifier.target = renderGO;
		renderQueueModifier.type = renderType;
	}

	public GameObject GetEffect(EffectManager.NAME name, Vector3 pos, GameObject renderGO = null, RenderQueueModifier.renderType renderType = RenderQueueModifier.renderType.back, bool isPreload = false)
	{
		// Any inactive pooled object whose name contains the enum text counts as a match, so an
		// instance named Confetti3DBlast2(Clone) is reused for Confetti3DBlast2.
		GameObject effect = this.pool.Find((GameObject GameObject) => !GameObject.activeInHierarchy && !GameObject.name.IndexOf(name.ToString()).Equals(-1));
		if (effect == null)
		{
			effect = this.Load(name);
		}
		effect.transform.parent = this.GetParent(isPreload);
		effect.transform.localPosition = Vector3.zero;
		RenderQueueModifier renderQueueModifier = NGUITools.AddMissingComponent<RenderQueueModifier>(effect);
		renderQueueModifier.target = renderGO;
		renderQueueModifier.type = renderType;
		return effect;
	}

	public EffectObject Play(EffectManager.NAME name, Vector3 pos, GameObject renderGO = null, RenderQueueModifier.renderType renderType = RenderQueueModifier.renderType.back, bool isPreload = false)
	{
		// With low quality set, Play returns null, so callers must handle null and preloading
		// instantiates nothing.
		if (!UserData.Instance.is_high_quaility)
		{
			return null;
		}
		GameObject effect = this.GetEffect(name, pos, renderGO, renderType, false);
		if (effect == null)
		{
			return null;
		}
		effect.transform.position = pos;
		EffectObject effectObject = NGUITools.AddMissingComponent<EffectObject>(effect);
		if (isPreload)
		{
			effectObject.liveTime = 0.1f;
		}
		effectObject.Finish = this.FinishEffect;
		effectObject.Play();
		effect.SetActive(true);
		return effectObject;
	}

	public void Stop(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		EffectObject component = go.GetComponent<EffectObject>();
		this.Stop(component);
	}

	/// <summary>
	/// FinishEffect runs here even when eff.Stop has already invoked it through Finish, so the
	/// object is still parked when its callback had been cleared.
	/// </summary>
	public void Stop(EffectObject eff)
	{
		if (eff == null)
		{
			return;
		}
		eff.Stop();
		this.FinishEffect(eff);
	}

	public void StopAll()
	{
		for (int i = 0; i < this.pool.Count; i++)
		{
			this.Stop(this.pool[i]);
		}
	}

	private void FinishEffect(EffectObject eff)
	{
		eff.gameObject.SetActive(false);
		eff.transform.parent = base.gameObject.transform;
		eff.transform.localPosition = Vector3.zero;
	}
}
