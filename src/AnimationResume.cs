/*
 * Lets a legacy Animation resume where it stopped: Update records the default clip's playback time
 * while it plays, and OnEnable restores that time and replays, so disabling and re-enabling the
 * object continues mid-clip.
 */
using UnityEngine;

public class AnimationResume : MonoBehaviour
{
    private Animation anim;
	private float time = 0;
	private bool isPlaying = false;

    private void Awake()
    {
        anim = this.gameObject.GetComponent<Animation>();
    }

    private void OnEnable()
    {
        if (anim == null) return;

        if( isPlaying == true )
        {
		    if (anim.clip == null) return;

            anim[anim.clip.name].time = time;
            anim.Play();
        }
    }

	private void Update()
	{
		if (anim == null) return;
		if (anim.clip == null) return;

		if ( anim.isPlaying == true )
		{
			isPlaying = true;
			time = anim[anim.clip.name].time;
		}
	}
}
