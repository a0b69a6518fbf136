// Stand-in for the Unity engine (UnityEngine.dll): Application, Time, PlayerPrefs (kept in a file), Resources
// (text assets from the folder the host names), Debug, and the device: Screen, Input, SystemInfo, Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { French, German, Japanese, Spanish }

	public static class Application
	{
		public static bool isLoadingLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static int targetFrameRate { get; set; } = 60;
		public static string persistentDataPath { get { Directory.CreateDirectory(UnityPlayer.DataFolder); return UnityPlayer.DataFolder; } }
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static string streamingAssetsPath { get { return "file://" + Path.GetFullPath(UnityPlayer.ResourcesFolder); } }

		public static void LoadLevel(string name) { UnityPlayer.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { UnityPlayer.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return UnityPlayer.RequestLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return UnityPlayer.RequestLoad(name, true); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { UnityPlayer.Quit(); }
	}

	public static class Time
	{
		public const float frameTime = 1f / 60f;
		public static float time { get; private set; }
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance() { time += deltaTime; realtimeSinceStartup += frameTime; frameCount++; }
		internal static void Reset() { time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	/// <summary>Values kept by key and written at once to a file under the data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void Save()
		{
			if (values == null) return;
			File.WriteAllLines(FilePath, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}
	}

	/// <summary>Text assets are files under UnityPlayer.ResourcesFolder; missing art is a blank texture.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = Path.GetFileName(path) };
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(UnityPlayer.ResourcesFolder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileNameWithoutExtension(path) || Path.GetFileName(f) == Path.GetFileName(path)) : null;
			return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
		}
		public static Object LoadAssetAtPath(string assetPath, Type type) { return Load(assetPath, type); }
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, AutoRotation }

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Desktop"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class Caching
	{
		internal static readonly System.Collections.Concurrent.ConcurrentDictionary<string, int> versions = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();
		public static bool IsVersionCached(string url, int version) { return versions.TryGetValue(url, out int v) && v == version; }
		public static bool CleanCache() { versions.Clear(); return true; }
	}
}
