/*
 * Holds inspector references to a banner object and its UIAnchor.
 */
using UnityEngine;

public class BannerPos : MonoBehaviour
{
	public GameObject banner;
	public UIAnchor anchor;
}
