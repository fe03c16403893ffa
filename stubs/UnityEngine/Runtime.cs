// Stand-in for the Unity engine's runtime services: Time (a simulated clock), Application (levels, paths),
// Screen, Debug (to the console), PlayerPrefs (a key-value file under PROGRAM_DATA), Resources, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>One fixed step per frame, so that runs repeat.</summary>
		public const float sc_fFrameStep = 1.0f / 30.0f;
		public static float deltaTime { get { return sc_fFrameStep * timeScale; } }
		public static float unscaledDeltaTime { get { return sc_fFrameStep; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1.0f;
		internal static void Advance() { time += deltaTime; realtimeSinceStartup += sc_fFrameStep; frameCount++; }
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1.0f; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get { return DataFolder(); } }
		public static string dataPath { get { return DataFolder(); } }
		public static string temporaryCachePath { get { return DataFolder(); } }
		/// <summary>The project's StreamingAssets files, shipped beside the program.</summary>
		public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		/// <summary>The folder named by PROGRAM_DATA, else one under the system's temp folder.</summary>
		internal static string DataFolder()
		{
			string path = Environment.GetEnvironmentVariable("PROGRAM_DATA");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "program-data");
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>This stand-in has no Unity Pro licence.</summary>
		public static bool HasProLicense() { return false; }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>There is no screen to capture here: it says so on the console.</summary>
		public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename + ": no screen to capture"); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi { get { return 326f; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
		/// <summary>Would pause the editor; there is no editor here.</summary>
		public static void Break() { Console.WriteLine("Debug.Break"); }
		/// <summary>Would draw a line in the editor's scene view; there is no scene view here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>A real key-value store, kept in a JSON file under PROGRAM_DATA.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> g_values;
		private static string FilePath { get { return Path.Combine(Application.DataFolder(), "PlayerPrefs.json"); } }

		private static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (g_values == null)
				{
					g_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return g_values;
			}
		}

		private static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
		/// <summary>Drops what was read, so that the file is read again (tests that change PROGRAM_DATA).</summary>
		public static void Reload() { g_values = null; }
	}

	public static class Resources
	{
		/// <summary>The player's prefab of that path, else a blank placeholder of the type asked for (a GameObject as a prefab asset).</summary>
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type)
		{
			Object built = Engine.AssetLoader?.Invoke(path);
			if (built != null && type.IsInstanceOfType(built)) return built;
			// A text resource shipped beside the program (Resources/<path>.txt or .bytes) is a TextAsset, as an untyped Load gives it.
			if (type == typeof(TextAsset) || type == typeof(Object) || type == typeof(GameObject))
			{
				foreach (string ext in new[] { ".txt", ".bytes" })
				{
					string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (System.IO.File.Exists(file)) return new TextAsset { name = path.Substring(path.LastIndexOf('/') + 1), text = System.IO.File.ReadAllText(file) };
				}
			}
			// An untyped Load gives the shipped asset as its file's type makes it: a material (.mat, its properties blank) or an image (.png).
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				string shipped = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
				if (System.IO.File.Exists(shipped + ".mat")) return new Material { name = path.Substring(path.LastIndexOf('/') + 1) };
				if (System.IO.File.Exists(shipped + ".png")) return Texture2D.FromImage(System.IO.File.ReadAllBytes(shipped + ".png"), path.Substring(path.LastIndexOf('/') + 1));
			}
			Object asset = type == typeof(GameObject) || type == typeof(Object) ? Engine.NewPrefab(path) : Engine.NewAsset(type);
			asset.name = path;
			return asset;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>The assets in a folder: no assets are shipped, so there are none.</summary>
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		/// <summary>Frees an asset's memory; a blank placeholder holds none.</summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
