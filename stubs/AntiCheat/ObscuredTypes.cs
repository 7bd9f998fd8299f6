// Stand-in for the Anti-Cheat Toolkit asset: obscured value types (plain values inside) and ObscuredPrefs over PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredBool
	{
		bool value;
		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool { value = v }; }
		public static implicit operator bool(ObscuredBool v) { return v.value; }
	}

	public struct ObscuredInt
	{
		int value;
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
		public static implicit operator int(ObscuredInt v) { return v.value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredFloat
	{
		float value;
		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
		public static implicit operator float(ObscuredFloat v) { return v.value; }
	}

	public struct ObscuredDouble
	{
		double value;
		public static implicit operator ObscuredDouble(double v) { return new ObscuredDouble { value = v }; }
		public static implicit operator double(ObscuredDouble v) { return v.value; }
	}

	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
		/// <summary>
		/// In this stub the key and value go to PlayerPrefs as they are, unlike Anti-Cheat Toolkit,
		/// which encrypts both before storing them.
		/// </summary>
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	}
}
