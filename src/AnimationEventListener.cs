/*
 * Animation-event targets: SetString forwards a string to the CallString subscriber when one is
 * set, and SetSound plays a named sound, ignoring empty names.
 */
using UnityEngine;
using System;

public class AnimationEventListener : MonoBehaviour
{
    public Action<string> CallString;

    public void SetString(string str)
    {
        if (CallString != null)
        {
            CallString(str);
        }
    }

	public void SetSound(string audioName)
	{
		if (string.IsNullOrEmpty(audioName) == true)
		{
			return;
		}

		KiwiDefines.PlaySFX(audioName);
	}
}
