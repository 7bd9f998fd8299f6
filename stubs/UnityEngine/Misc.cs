// Stand-in for Unity's engine (UnityEngine): Input, Screen, Application, PlayerPrefs, Resources, Handheld, SystemInfo, attributes, Debug, enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, WebGLPlayer = 17 }

	public enum SystemLanguage { English = 10, French = 14, Korean = 23, Spanish = 34 }

	public enum TextAnchor { UpperCenter = 1, LowerCenter = 7 }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 here, while Unity reports the real screen size through read-only
		/// properties.
		/// </summary>
		public static int width = 720, height = 1280;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static string version = "1.0.0";
		public static List<string> openedURLs = new List<string>();
		/// <summary>
		/// Only records the URL; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		internal static void Reset()
		{
			platform = RuntimePlatform.Android; systemLanguage = SystemLanguage.English; targetFrameRate = -1;
			version = "1.0.0"; openedURLs.Clear();
		}
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints = new Dictionary<string, int>(); public Dictionary<string, string> strings = new Dictionary<string, string>(); }
		static Store s = new Store();
		static string File1 { get { return EngineHost.PrefsFolder == null ? null : Path.Combine(EngineHost.PrefsFolder, "prefs.json"); } }

		internal static void Clear() { s = new Store(); }
		internal static void Load()
		{
			string f = File1;
			if (f != null && File.Exists(f)) s = JsonConvert.DeserializeObject<Store>(File.ReadAllText(f)) ?? new Store();
		}
		public static void Save()
		{
			string f = File1;
			if (f == null) return;
			Directory.CreateDirectory(EngineHost.PrefsFolder);
			File.WriteAllText(f, JsonConvert.SerializeObject(s, Formatting.Indented));
		}
		static void Remove(string key) { s.ints.Remove(key); s.strings.Remove(key); }
		/// <summary>
		/// Each set writes the whole store to disk at once, while Unity writes prefs on Save or on
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); s.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); s.strings[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return s.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return s.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return s.ints.ContainsKey(key) || s.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Remove(key); Save(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		static TextAsset Read(string file)
		{
			return new TextAsset { text = File.ReadAllText(file), name = Path.GetFileNameWithoutExtension(file) };
		}
		public static T Load<T>(string path) where T : Object
		{
			Type type = typeof(T);
			GameObject prefab;
			if (type.IsAssignableFrom(typeof(GameObject)) && EngineHost.prefabs.TryGetValue(path, out prefab)) return prefab as T;
			// Anything but a registered prefab or a text file gives null here; Unity loads any
			// asset type.
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
			return file == null ? null : Read(file) as T;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = Path.Combine(Root, path);
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
					list.Add((T)(Object)Read(f));
			return list.ToArray();
		}
	}

	public static class Handheld
	{
		public static int vibrateCount;
		/// <summary>
		/// Counts calls instead of vibrating.
		/// </summary>
		public static void Vibrate() { vibrateCount++; }
	}

	public static class SystemInfo
	{
		public const string defaultDeviceId = "0000-stand-in-device";
		public static string deviceUniqueIdentifier = defaultDeviceId;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public static class Debug
	{
		public static bool developerConsoleVisible;
		/// <summary>
		/// Always false here; Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
	}
}
