// Stand-in for a device-id helper: the device's id.
using UnityEngine;

public static class UniqueID
{
	public static string GetDeviceID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
