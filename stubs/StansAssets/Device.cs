// Stand-in for the Stan's Assets native plugins: package check, app start, local notifications and share, all recorded.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class AN_PackageCheckResult
{
	public string packageName;
	public bool IsSucceeded;
}

public class AndroidNativeUtility : Singleton<AndroidNativeUtility>
{
	public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

	// Device record: no package is installed unless the host or a test adds one.
	public static List<string> installedPackages = new List<string>();
	public static List<string> startedApplications = new List<string>();

	public static void Reset()
	{
		OnPackageCheckResult = null;
		installedPackages.Clear();
		startedApplications.Clear();
	}

	public void CheckIsPackageInstalled(string packageName)
	{
		AN_PackageCheckResult res = new AN_PackageCheckResult { packageName = packageName, IsSucceeded = installedPackages.Contains(packageName) };
		if (OnPackageCheckResult != null) OnPackageCheckResult(res);
	}

	public void StartApplication(string packageName)
	{
		startedApplications.Add(packageName);
	}
}

public class AN_LocalNotification
{
	public int id;
	public string title;
	public string message;
	public int seconds;
}

public static class AndroidNotificationManager
{
	// Device record: notifications waiting to fire.
	public static List<AN_LocalNotification> scheduled = new List<AN_LocalNotification>();

	public static void Reset()
	{
		scheduled.Clear();
	}

	// A notification with the same id replaces the earlier one.
	public static int ScheduleLocalNotification(int id, string title, string message, int seconds)
	{
		scheduled.RemoveAll(n => n.id == id);
		scheduled.Add(new AN_LocalNotification { id = id, title = title, message = message, seconds = seconds });
		return id;
	}

	public static void CancelAllLocalNotifications()
	{
		scheduled.Clear();
	}
}

public class AN_Share
{
	public string caption;
	public string message;
	public string imagePath;
	public string packageNamePattern;
	public bool success;
}

public static class AndroidSocialGate
{
	// Outcome of each share: true when an installed app matched the package pattern.
	public static event Action<bool> OnShareIntentCallback;
	public static List<AN_Share> shares = new List<AN_Share>();

	public static void Reset()
	{
		OnShareIntentCallback = null;
		shares.Clear();
	}

	public static void StartShareIntent(string caption, string message, string imagePath, string packageNamePattern)
	{
		bool ok = AndroidNativeUtility.installedPackages.Exists(p => p.Contains(packageNamePattern));
		shares.Add(new AN_Share { caption = caption, message = message, imagePath = imagePath, packageNamePattern = packageNamePattern, success = ok });
		if (OnShareIntentCallback != null) OnShareIntentCallback(ok);
	}
}
