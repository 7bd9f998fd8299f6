// Stand-in for Unity's engine (UnityEngine): Input, Screen, Application, PlayerPrefs, Resources, Handheld, SystemInfo, attributes, Debug, enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}


	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static string version = "1.0.0";
		public static bool isPlaying = true;
		public static List<string> openedURLs = new List<string>();
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
		public static string persistentDataPath { get { return EngineHost.PrefsFolder ?? Path.GetTempPath(); } }
		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
		internal static void Reset()
		{
			platform = RuntimePlatform.Android; systemLanguage = SystemLanguage.English; targetFrameRate = -1;
			version = "1.0.0"; openedURLs.Clear(); quitRequested = false;
		}
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints = new Dictionary<string, int>(); public Dictionary<string, float> floats = new Dictionary<string, float>(); public Dictionary<string, string> strings = new Dictionary<string, string>(); }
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
		static void Remove(string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }
		public static void SetInt(string key, int value) { Remove(key); s.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); s.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); s.strings[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return s.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return s.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return s.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { s = new Store(); Save(); }
	}

	public class TextAsset : Object
	{
		string content;
		public TextAsset() { content = ""; }
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
		public override string ToString() { return content; }
	}

	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		static TextAsset Read(string file)
		{
			TextAsset a = new TextAsset(File.ReadAllText(file));
			a.name = Path.GetFileNameWithoutExtension(file);
			return a;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (type.IsAssignableFrom(typeof(GameObject)) && EngineHost.prefabs.TryGetValue(path, out prefab)) return prefab;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
			return file == null ? null : Read(file);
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
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	public static class Debug
	{
		public static bool developerConsoleVisible;
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { }
		public static void Log(object message, Object context) { }
		public static void LogWarning(object message) { }
		public static void LogWarning(object message, Object context) { }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message, Object context) { Console.Error.WriteLine(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
		public static void LogException(Exception exception, Object context) { Console.Error.WriteLine(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
	}
}
