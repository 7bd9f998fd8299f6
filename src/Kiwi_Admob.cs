/*
 * Sets itself as the instance on Awake. On Start it shows a banner at anchor, copies the banner's
 * height into KiwiDefines.banner_height only if it has already loaded, and preloads an
 * interstitial; ShowInterstitial shows that and then loads the next one.
 */
using UnityEngine;

public class Kiwi_Admob : MonoBehaviour
{
	public static Kiwi_Admob Instance;

	// Where the banner sits; BannerAnchor moves the UI away from it.
	public TextAnchor anchor = TextAnchor.LowerCenter;

	GoogleMobileAdBanner banner;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		banner = AndroidAdMobController.Instance.CreateAdBanner(anchor);
		banner.Show();
		if (banner.IsLoaded)
		{
			KiwiDefines.banner_height = banner.height;
		}
		AndroidAdMobController.Instance.LoadInterstitial();
	}

	public void ShowInterstitial()
	{
		AndroidAdMobController.Instance.ShowInterstitial();
		AndroidAdMobController.Instance.LoadInterstitial();
	}
}
