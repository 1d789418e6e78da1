// Stand-in for Unity's static services: Application, Time, Input, Screen, Debug, PlayerPrefs, SystemInfo, quality and render settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public sealed class Application
	{
		static string m_PersistentDataPath;
		internal static string m_LoadedLevelName = "";
		internal static int m_LoadedLevel;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		internal static void Reset(string path)
		{
			m_PersistentDataPath = path;
			Directory.CreateDirectory(path);
			m_LoadedLevelName = "";
			m_LoadedLevel = 0;
			targetFrameRate = -1;
			openedURLs.Clear();
			quitRequested = false;
		}
		public static string persistentDataPath
		{
			get
			{
				if (m_PersistentDataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					// With UNITY_PERSISTENT_DATA_PATH unset, data goes to a game-data folder under
					// local application data, not Unity's per-company, per-product folder.
					m_PersistentDataPath = string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data") : env;
					Directory.CreateDirectory(m_PersistentDataPath);
				}
				return m_PersistentDataPath;
			}
		}
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		/// <summary>
		/// isEditor, isPlaying and version are fixed here; Unity reports the real context and the
		/// version from player settings.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string version { get { return "1.0"; } }
		public static int loadedLevel { get { return m_LoadedLevel; } }
		public static string loadedLevelName { get { return m_LoadedLevelName; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index), null); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(name, op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.SceneName(index)); }
		/// <summary>
		/// Only records and logs the URL; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets quitRequested; Unity closes the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		public static void CaptureScreenshot(string filename, int superSize)
		{
			// superSize is ignored, and the PNG comes from a newly made texture of screen size,
			// not the rendered frame as in Unity.
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false).EncodeToPNG());
		}
	}

	public sealed class Time
	{
		static float m_Time, m_Delta, m_Real, m_Unscaled;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { m_Time = m_Delta = m_Real = m_Unscaled = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
		/// <summary>
		/// Time moves only through Advance, so realtimeSinceStartup is a sum of steps, not
		/// wall-clock time as in Unity.
		/// </summary>
		internal static void Advance(float step) { m_Delta = step * timeScale; m_Time += m_Delta; m_Unscaled = step; m_Real += step; }
		public static float time { get { return m_Time; } }
		public static float deltaTime { get { return m_Delta; } }
		public static float unscaledDeltaTime { get { return m_Unscaled; } }
		public static float realtimeSinceStartup { get { return m_Real; } }
		public static float unscaledTime { get { return m_Real; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public sealed class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] m_Touches = new Touch[0];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		internal static void Reset() { keys.Clear(); keysDown.Clear(); buttons.Clear(); buttonsDown.Clear(); axes.Clear(); m_Touches = new Touch[0]; mousePosition = acceleration = Vector3.zero; }
		internal static void EndFrame() { keysDown.Clear(); buttonsDown.Clear(); }
		public static void SetKey(KeyCode key, bool down) { if (down && keys.Add(key)) keysDown.Add(key); if (!down) keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { if (down && buttons.Add(button)) buttonsDown.Add(button); if (!down) buttons.Remove(button); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetTouches(params Touch[] touches) { m_Touches = touches; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		/// <summary>
		/// No smoothing, and an unknown name gives 0, where Unity throws an ArgumentException for
		/// an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static int touchCount { get { return m_Touches.Length; } }
		public static Touch GetTouch(int index) { return m_Touches[index]; }
		public static Touch[] touches { get { return m_Touches; } }
	}

	public sealed class Screen
	{
		static int m_Width, m_Height;
		public static int sleepTimeout;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		internal static void Reset() { m_Width = 1280; m_Height = 720; }
		public static int width { get { return m_Width; } }
		public static int height { get { return m_Height; } }
		/// <summary>
		/// Fixed at 1920x1080; Unity reports the display's mode.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int width, int height, bool fullscreen) { m_Width = width; m_Height = height; }
	}
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public sealed class Cursor { public static bool visible = true; }

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
	public sealed class QualitySettings : Object
	{
		public static QualityLevel currentLevel = QualityLevel.Fantastic;
		public static int vSyncCount = 1;
	}

	public sealed class RenderSettings : Object
	{
		public static Material skybox;
		public static Color fogColor, ambientSkyColor;
		public static float fogStartDistance, fogEndDistance, reflectionIntensity = 1f;
		public static Cubemap customReflection;
	}

	public sealed class Debug
	{
		public static void Log(object message) { Write(Engine.Log, message); }
		public static void LogWarning(object message) { Write(Engine.Log, message); }
		public static void LogError(object message) { Write(Engine.Errors, message); Write(Engine.Log, message); }
		static void Write(List<string> list, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (list) list.Add(text);
			if (Engine.Echo && list == Engine.Log) Console.WriteLine(text);
		}
	}

	// kept in a file under persistentDataPath
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
				values[e.Key] = e.Value.ValueKind == JsonValueKind.String ? e.Value.GetString() : e.Key.StartsWith("f:") ? (object)e.Value.GetSingle() : e.Value.GetInt32();
		}
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
		static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(Key<T>(key), out v) ? (T)v : fallback; }
		/// <summary>
		/// Every Set writes the file at once; Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set<T>(string key, T value) { values[Key<T>(key)] = value; Save(); }
		static string Key<T>(string key) { return (typeof(T) == typeof(float) ? "f:" : typeof(T) == typeof(int) ? "i:" : "s:") + key; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values.Remove("f:" + key); values.Remove("s:" + key); Set(key, value); }
		public static void SetFloat(string key, float value) { values.Remove("i:" + key); values.Remove("s:" + key); Set(key, value); }
		public static void SetString(string key, string value) { values.Remove("i:" + key); values.Remove("f:" + key); Set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey("i:" + key) || values.ContainsKey("f:" + key) || values.ContainsKey("s:" + key); }
		public static void DeleteKey(string key) { values.Remove("i:" + key); values.Remove("f:" + key); values.Remove("s:" + key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	// answers from this machine
	public sealed class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " PC (" + Environment.ProcessorCount + " cores)"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
			}
		}
	}
}
