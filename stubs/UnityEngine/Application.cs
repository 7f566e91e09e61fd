// Stand-in for Unity's Application, Debug, PlayerPrefs, Resources, TextAsset and the Android Java bridge
// (UnityEngine): a desktop player on a LAN; what the player would notice is printed as one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform => EngineHost.MobilePlatform ? RuntimePlatform.Android
			: OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
		/// <summary>The language of the user's culture, English when Unity's list lacks it.</summary>
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.English;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Unity's default, as the project names none.</summary>
		public static string bundleIdentifier => "com.Company.ProductName";
		public static void OpenURL(string url) => EngineHost.Print("[url] " + url);
		public static void CaptureScreenshot(string filename, int superSize) => EngineHost.Print("[screenshot] " + filename);
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Print("[log] " + message);
		public static void LogWarning(object message) => EngineHost.Print("[warning] " + message);
		public static void LogError(object message) => EngineHost.Print("[error] " + message);
	}

	/// <summary>Kept as JSON in PlayerPrefs.json under EngineHost.DataPath; each value tagged with its type.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string file;

		static Dictionary<string, string> Prefs
		{
			get
			{
				var f = Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");
				if (f != file)
				{
					file = f;
					prefs = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		static string Get(string key, char type) => Prefs.TryGetValue(key, out var v) && v[0] == type ? v.Substring(1) : null;
		static void Set(string key, string value) { Prefs[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s" + value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static void Save()
		{
			var p = Prefs;
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(p));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly string[] TextFiles = { ".csv", ".txt", ".json" };

		/// <summary>A text file under EngineHost.ResourcesPath as a TextAsset; null when there is none.</summary>
		public static Object Load(string path)
		{
			var dir = Path.Combine(EngineHost.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			var f = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(x => TextFiles.Contains(Path.GetExtension(x))) : null;
			return f == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
		}

		/// <summary>There are no sound files: a clip is a blank placeholder of length 0.</summary>
		public static T Load<T>(string path) where T : Object =>
			typeof(T) == typeof(AudioClip) ? (T)(Object)new AudioClip(Path.GetFileName(path), 0) : Load(path) as T;
	}

	/// <summary>Only reached on Android: Java objects with nothing behind them, but for DisplayMetrics' size (the screen's).</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className) { }
		public T GetStatic<T>(string fieldName) => Make<T>();
		public T Get<T>(string fieldName) => fieldName == "widthPixels" ? (T)(object)Screen.width : fieldName == "heightPixels" ? (T)(object)Screen.height : Make<T>();
		public T Call<T>(string methodName) => Make<T>();
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
		static T Make<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
