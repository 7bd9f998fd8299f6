using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The app's persistent scene manager: logs in, applies the saved sound flags, goes to the start
/// scene and reports scene loads and leaving the app through EventManager.
/// </summary>
public class Kiwi_Scene : MonoBehaviour
{
	public enum EVENT
	{
		SceneLoaded,
		AskQuit,
		CancelQuit,
	}

	public enum SceneName
	{
		SceneLobby,
		SceneGame,
	}

	public static Kiwi_Scene Instance;

	public SceneName start_scene = SceneName.SceneLobby;
	public bool isLoaded = false;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(transform.root.gameObject);
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void Start()
	{
		if (PlayFabBase.Instance != null)
		{
			PlayFabBase.Instance.Login();
		}
		KiwiDefines.SetVolumeMusic(1);
		KiwiDefines.SetVolumeSFX(1);
		Go(start_scene);
	}

	public void Go(SceneName scene_name)
	{
		isLoaded = false;
		SceneManager.LoadScene(scene_name.ToString());
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		isLoaded = true;
		EventManager.Broadcast(EVENT.SceneLoaded);
	}

	void OnApplicationPause(bool pause)
	{
		EventManager.Broadcast(pause ? EVENT.AskQuit : EVENT.CancelQuit);
	}

	void OnApplicationQuit()
	{
		EventManager.Broadcast(EVENT.AskQuit);
	}
}
