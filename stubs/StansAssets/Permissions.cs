// Stand-in for the Stan's Assets permissions plugin: every requested permission is granted at once.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public enum AN_Permission { GET_ACCOUNTS, WRITE_EXTERNAL_STORAGE }

public class AN_GrantPermissionsResult { }

public class PermissionsManager : Singleton<PermissionsManager>
{
	public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

	// Device record: permissions granted so far.
	public static List<AN_Permission> granted = new List<AN_Permission>();

	public static void Reset()
	{
		ActionPermissionsRequestCompleted = null;
		granted.Clear();
	}

	public static bool IsPermissionGranted(AN_Permission permission)
	{
		return granted.Contains(permission);
	}

	public void RequestPermissions(params AN_Permission[] permissions)
	{
		foreach (AN_Permission p in permissions) if (!granted.Contains(p)) granted.Add(p);
		if (ActionPermissionsRequestCompleted != null) ActionPermissionsRequestCompleted(new AN_GrantPermissionsResult());
	}
}
