/*
 * Forwards Android runtime-permission requests to the permissions manager and relays when a
 * request completes. The first instance to run Awake becomes the static Instance and subscribes
 * once to the manager's completion event. That event then calls ActionRequestCompleted without the
 * grant result. Later instances return early and never subscribe.
 */
using UnityEngine;
using SA.Common;
using SA.Common.Pattern;
using System;
public class KiwiAOS_Permissions : MonoBehaviour
{
	public Action ActionRequestCompleted;
	static KiwiAOS_Permissions instance = null;
	public static KiwiAOS_Permissions Instance
	{
		get { return instance; }
	}
	void Awake()
	{
		if (instance != null)
			return;
		instance = this;
		Init();
	}

	void Init()
	{
		PermissionsManager.ActionPermissionsRequestCompleted += ActionPermissionsRequestCompleted;
	}

	void ActionPermissionsRequestCompleted(AN_GrantPermissionsResult result)
	{

		if (ActionRequestCompleted != null)
		{
			ActionRequestCompleted();
		}
	}

	public void RequestPermission(AN_Permission permission)
	{		
			Singleton<PermissionsManager>.Instance.RequestPermissions(permission);
	}

	public bool IsPermissionGranted(AN_Permission permission)
	{
		return PermissionsManager.IsPermissionGranted(permission);
	}
}
