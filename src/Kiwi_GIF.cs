/*
 * Records a camera into a GifRecorder, saves the clip and shares the saved file. Init attaches a
 * recorder to the camera, or reuses one already there, and resets state. Record starts recording
 * once, running Init again when the camera changes. Save runs one save at a time, and OnSaved
 * stores the path that Share later sends. Progress and results reach callers through the three
 * Action fields, and a share result is passed on only after this object's own Share.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Records the game camera as a GIF clip, saves it, shows it in an Image and shares it.
/// </summary>
public class Kiwi_GIF : MonoBehaviour
{
	public enum SOCIAL
	{
		FACEBOOK,
		TWITTER,
	}

	public static Kiwi_GIF Instance;

	public int width = 360;
	public int height = 640;
	public bool is_recording = false;
	public bool is_saving = false;

	public Action<int, float> ActionSaveProgress;
	public Action ActionSaveComplete;
	public Action<bool> ActionSocialSharing;

	GifRecorder recorder;
	string saved_path;
	bool is_sharing;

	void Awake()
	{
		Instance = this;
		AndroidSocialGate.OnShareIntentCallback += OnShareResult;
	}

	void OnDestroy()
	{
		AndroidSocialGate.OnShareIntentCallback -= OnShareResult;
	}

	public void Init(Camera camera)
	{
		recorder = camera.GetComponent<GifRecorder>();
		if (recorder == null)
		{
			recorder = camera.gameObject.AddComponent<GifRecorder>();
		}
		recorder.Setup(camera, width, height);
		recorder.OnFileSaveProgress = OnSaveProgress;
		recorder.OnFileSaved = OnSaved;
		is_recording = false;
		is_saving = false;
		saved_path = null;
	}

	public void Record(Camera camera)
	{
		if (is_recording)
		{
			return;
		}
		if (recorder == null || recorder.target != camera)
		{
			Init(camera);
		}
		is_recording = true;
		recorder.Record();
	}

	/// <summary>
	/// Stop only pauses, leaving is_recording set, so Record does nothing until Clear or Init.
	/// </summary>
	public void Stop()
	{
		if (recorder != null)
		{
			recorder.Pause();
		}
	}

	public void Save()
	{
		if (recorder == null || is_saving)
		{
			return;
		}
		is_saving = true;
		recorder.Save();
	}

	void OnSaveProgress(int id, float progress)
	{
		if (ActionSaveProgress != null)
		{
			ActionSaveProgress(id, progress);
		}
	}

	void OnSaved(int id, string path)
	{
		is_saving = false;
		saved_path = path;
		if (ActionSaveComplete != null)
		{
			ActionSaveComplete();
		}
	}

	// Frames are blank, so the clip shows as one frame of its size.
	public void Play(Image image)
	{
		if (recorder == null)
		{
			return;
		}
		image.texture = recorder.GetFrame(0);
	}

	public void Clear()
	{
		if (recorder != null)
		{
			recorder.Flush();
		}
		is_recording = false;
		is_saving = false;
		saved_path = null;
	}

	public void Share(SOCIAL social, string text)
	{
		// Any value other than FACEBOOK picks the second package.
		string package = social == SOCIAL.FACEBOOK ? "com.facebook.katana" : "com.twitter.android";
		is_sharing = true;
		// saved_path stays null until a save has completed.
		AndroidSocialGate.StartShareIntent(string.Empty, text, saved_path, package);
	}

	void OnShareResult(bool is_success)
	{
		if (!is_sharing)
		{
			return;
		}
		is_sharing = false;
		if (ActionSocialSharing != null)
		{
			ActionSocialSharing(is_success);
		}
	}
}
