// Stand-in for the Audio Toolkit asset: a sound device record (what plays, music, pause, category volumes); it plays nothing.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	static AudioController instance;

	// Device record for the host and tests.
	public static List<string> played = new List<string>();
	public static AudioObject lastPlayed;
	public static string music;
	public static bool musicPaused;
	public static Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
	static Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();

	public static void Reset()
	{
		instance = null;
		played.Clear();
		lastPlayed = null;
		music = null;
		musicPaused = false;
		categoryVolumes.Clear();
		items.Clear();
	}

	void Awake()
	{
		if (instance == null) instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	public static bool DoesInstanceExist()
	{
		return instance != null;
	}

	public static AudioObject Play(string audioID)
	{
		played.Add(audioID);
		lastPlayed = new AudioObject { audioID = audioID, pitch = 1f };
		return lastPlayed;
	}

	/// <summary>
	/// volume, delay and startTime are ignored in this stub; Audio Toolkit applies them to the
	/// music it starts.
	/// </summary>
	public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
	{
		music = audioID;
		musicPaused = false;
		return new AudioObject { audioID = audioID, pitch = 1f };
	}

	public static bool IsPlaying(string audioID)
	{
		return music != null && music == audioID && !musicPaused;
	}

	/// <summary>
	/// fadeOut is ignored and the music stops at once; Audio Toolkit fades it out first.
	/// </summary>
	public static void StopMusic(float fadeOut)
	{
		music = null;
		musicPaused = false;
	}

	public static void PauseMusic(float fadeOut)
	{
		if (music != null) musicPaused = true;
	}

	public static void UnpauseMusic(float fadeIn)
	{
		musicPaused = false;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}

	// One item per name, kept so a pitch set on it lasts for later plays.
	public static AudioItem GetAudioItem(string audioID)
	{
		AudioItem item;
		if (!items.TryGetValue(audioID, out item))
		{
			item = new AudioItem { Name = audioID, subItems = new AudioSubItem[] { new AudioSubItem() } };
			items[audioID] = item;
		}
		return item;
	}
}

public class AudioObject
{
	public string audioID;
	public float pitch;
}

public class AudioItem
{
	public string Name;
	public AudioSubItem[] subItems;
}

public class AudioSubItem
{
	public float PitchShift;
}
