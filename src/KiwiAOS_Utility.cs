/*
 * Bridges package checks and app launches to the Android native utility through events.
 * CHECK_PACKAGE stores the requested id and starts a native check. The result is broadcast as
 * CHECK_PACKAGE_RESULT with the stored id and the success flag.
 */
using UnityEngine;
using SA.Common.Pattern;


public class KiwiAOS_Utility : MonoBehaviour
{
	/// <summary>
	/// Holds only the latest requested id; each result is reported with whatever id was stored
	/// last.
	/// </summary>
	private string package_id = string.Empty;

	public enum EVENT
	{
		CHECK_PACKAGE,
		CHECK_PACKAGE_RESULT,
		START_APPLICATION,
	}

	private void Start()
	{
		EventManager.AddListener<string>(EVENT.CHECK_PACKAGE, CheckIsPackageInstalled);
		EventManager.AddListener<string>(EVENT.START_APPLICATION, StartApplication);
		AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
	}

	private void CheckIsPackageInstalled(string package_id)
	{
		this.package_id = package_id;
		Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(package_id);
	}

	private void OnPackageCheckResult(AN_PackageCheckResult res)
	{
		EventManager.Broadcast<string, bool>(EVENT.CHECK_PACKAGE_RESULT, package_id, res.IsSucceeded);
	}

	private void StartApplication(string package)
	{
		Singleton<AndroidNativeUtility>.Instance.StartApplication(package);
	}
}
