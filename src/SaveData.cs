using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

/// <summary>
/// What every save carries; the cloud-save check compares save_version.
/// </summary>
public class SaveData
{
	public int save_version = 0;
}

/// <summary>
/// The player's save, loaded on first use from ObscuredPrefs under KiwiDefines.SaveKey as JSON.
/// </summary>
public class UserData : SaveData
{
	private static UserData instance = null;
	public static UserData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Load();
			}
			return instance;
		}
	}

	public int coin = 0;
	public int best_score = 0;
	public int character_select = 0;
	// Lists get no initializer: the JSON reader would add to it rather than replace it.
	public List<int> unlock_list;
	public List<string> use_coupon;
	public bool is_vibration = true;
	public bool is_high_quaility = true;
	public bool is_notification = true;
	public float total_time = 0.0f;

	// Timers of this session, not saved.
	[NonSerialized] public float video_time = 0.0f;
	[NonSerialized] public float interstitial_time = 0.0f;
	[NonSerialized] public float play_time = 0.0f;

	private static UserData Load()
	{
		UserData data = null;
		// The key is made by PlayFabBase; without it there is no save to read.
		if (PlayFabBase.Instance != null && ObscuredPrefs.HasKey(KiwiDefines.SaveKey))
		{
			try
			{
				data = JsonReader.Deserialize<UserData>(ObscuredPrefs.GetString(KiwiDefines.SaveKey));
			}
			catch (Exception)
			{
				data = null;
			}
		}
		if (data == null) data = new UserData();
		if (data.unlock_list == null) data.unlock_list = new List<int>() { 0 };
		if (data.use_coupon == null) data.use_coupon = new List<string>();
		return data;
	}

	/// <summary>
	/// Writes the save locally and, when logged in, hands it to the cloud-save check. log names
	/// the reason.
	/// </summary>
	public void Save(string log = null)
	{
		save_version++;
		if (PlayFabBase.Instance == null) return;
		string json = JsonWriter.Serialize(this);
		ObscuredPrefs.SetString(KiwiDefines.SaveKey, json);
		if (PlayFabBase.Instance.IsLogin)
		{
			PlayFabBase.Instance.RequestGetUserData(new PlayFabUserData("user_save", KiwiDefines.SaveKey, json));
		}
	}

	public void UploadScore(string statistic, int score)
	{
		if (PlayFabBase.Instance == null) return;
		PlayFabBase.Instance.RequestUpdatePlayerStatistics(new PlayFabPlayerStatistics(PlayFabBase.Instance.PlayFabId, statistic, score));
	}

	/// <summary>
	/// Shows an interstitial once interstitial_time has reached seconds, then counts again.
	/// </summary>
	public void ShowInterstitial(int seconds)
	{
		if (interstitial_time < seconds) return;
		interstitial_time = 0.0f;
		if (Kiwi_Admob.Instance != null) Kiwi_Admob.Instance.ShowInterstitial();
	}
}
