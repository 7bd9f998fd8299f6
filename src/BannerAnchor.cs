/*
 * Offsets a UIAnchor by the banner height on every physics step, so content clears the ad banner:
 * negative when the banner sits at the top, positive otherwise, scaled by ratio.
 */
using UnityEngine;

public class BannerAnchor : MonoBehaviour
{
    private UIAnchor anchor;
    private Vector2 pos = new Vector2();
	private float posY;
    public bool isScreenRatio = false;
    public float ratio = 1;

	private void Awake()
	{
		anchor = gameObject.GetComponent<UIAnchor>();

		if(isScreenRatio == true)
        {
			// With isScreenRatio, ratio is multiplied once by the aspect, so 1920x1080 with ratio
			// 1 gives about 1.78.
			float scale = (float)Screen.width / (float)Screen.height;
			ratio = ratio * scale;
		}
	}

    private void OnEnable()
    {
		UpdateAnchor();
	}

	private void FixedUpdate()
	{
		UpdateAnchor();
	}

	private void UpdateAnchor()
    { 
		if (anchor == null) return ;

		if (Kiwi_Admob.Instance.anchor == TextAnchor.UpperCenter)
		{
			pos.y = -KiwiDefines.banner_height;
		}
		else
		{
			pos.y = KiwiDefines.banner_height;
		}

		pos.y = pos.y * ratio;
		posY = pos.y;
		if (anchor.pixelOffset == pos) return;

		anchor.pixelOffset = pos;
		anchor.enabled = true;
	}
}
