// Stand-in for Unity's engine (UnityEngine): UnityEngine.SceneManagement (SceneManager.LoadScene, sceneLoaded, Scene).
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() { return active; }

		/// <summary>
		/// Loads within the call, where Unity completes the load on the next frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in EngineHost.Roots().Where(g => !g.dontDestroy).ToList()) EngineHost.DestroyNow(go);
			active = new Scene { name = sceneName };
			Action build;
			if (EngineHost.scenes.TryGetValue(sceneName, out build)) build();
			else Console.Error.WriteLine("Scene " + sceneName + " is not in this build");
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}
		internal static void Reset() { sceneLoaded = null; active = new Scene(); }
	}
}
