/*
 * Sets itself as the instance on Awake, reports the application version, and passes local
 * notification calls to AndroidNotificationManager; it also declares an EVENT enum of purchase and
 * inventory steps.
 */
using UnityEngine;

public class Kiwi_Common : MonoBehaviour
{
	public enum EVENT
	{
		PurchaseItem,
		RestoreItem,
		InAppConnect,
		InAppInventoryLoaded,
		PurchaseItemResult,
	}

	public static Kiwi_Common Instance;

	public string client_version
	{
		get { return Application.version; }
	}

	void Awake()
	{
		Instance = this;
	}

	public void ScheduleLocalNotification(int id, string title, string message, int seconds)
	{
		AndroidNotificationManager.ScheduleLocalNotification(id, title, message, seconds);
	}

	public void CancelAllLocalNotifications()
	{
		AndroidNotificationManager.CancelAllLocalNotifications();
	}
}
