/*
 * Holds a static login flag, an event enum and a private id, with no behavior of its own.
 */
using UnityEngine;

public class KiwiAOS_Igaworks : MonoBehaviour
{
	static public bool isLogin = false;
	public enum EVENT
	{ 
		SetOfferwall,
		CheckPoint,
		OpenAdpopcorn, 
		ResponseReward,
		ShowPopup, 
		FirstTimeExperience,
		Retention, 
		SetNotification,
	}

	private string id = string.Empty;
}
