// Stand-in for the Stan's Assets plugins: the singleton pattern, the analytics client and one reset for all their device records.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		// The first use makes a kept object holding T, as the plugins do.
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

namespace SA.Analytics.Google
{
	public class Manager
	{
		public static readonly Manager Client = new Manager();
		public static List<string> screenHits = new List<string>();

		public void SendScreenHit(string screenName)
		{
			screenHits.Add(screenName);
		}
	}
}

public static class StansAssetsReset
{
	// Clears every static record and listener of these stand-ins (objects go with EngineHost.Reset).
	public static void Reset()
	{
		SA.Analytics.Google.Manager.screenHits.Clear();
		AndroidAdMobController.Reset();
		PermissionsManager.Reset();
		AndroidInAppPurchaseManager.Reset();
		AndroidNativeSettings.Instance.base64EncodedPublicKey = "";
		AndroidNativeUtility.Reset();
		AndroidNotificationManager.Reset();
		AndroidSocialGate.Reset();
		GooglePlayManager.Reset();
		GameCenterManager.Reset();
	}
}
