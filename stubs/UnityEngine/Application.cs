// Stand-in for the Unity engine: Application, level loading (SceneManager), Time, Screen, SystemInfo, Debug
// and PlayerPrefs. The platform is this machine's desktop player; the data folders and the PlayerPrefs file
// lie under Engine.DataFolder ("run" under the working directory by default).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		static readonly List<string> levels = new List<string>();
		static string loadedLevelNameValue = "";
		static int loadedLevelValue;

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Raised for every Debug.Log*, from the thread that logs.</summary>
		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }

		static string Folder(string name)
		{
			string path = Path.GetFullPath(Path.Combine(Engine.DataFolder, name));
			Directory.CreateDirectory(path);
			return path.Replace('\\', '/');
		}

		/// <summary>DataFolder/persistent.</summary>
		public static string persistentDataPath { get { return Folder("persistent"); } }

		/// <summary>DataFolder/Data.</summary>
		public static string dataPath { get { return Folder("Data"); } }

		/// <summary>DataFolder/cache.</summary>
		public static string temporaryCachePath { get { return Folder("cache"); } }

		/// <summary>DataFolder/Data/StreamingAssets.</summary>
		public static string streamingAssetsPath { get { return Folder("Data/StreamingAssets"); } }

		/// <summary>From the current UI culture (English when it names no language).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "zh": return SystemLanguage.Chinese;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "es": return SystemLanguage.Spanish;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "th": return SystemLanguage.Thai;
					case "vi": return SystemLanguage.Vietnamese;
					case "id": return SystemLanguage.Indonesian;
					case "ar": return SystemLanguage.Arabic;
					case "nl": return SystemLanguage.Dutch;
					case "tr": return SystemLanguage.Turkish;
					default: return SystemLanguage.English;
				}
			}
		}

		/// <summary>A desktop on a network: reachable through the local network.</summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// version, productName, companyName and bundleIdentifier are fixed values in this stub,
		/// unlike Unity, which returns the ones set in the project's player settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static string productName { get { return "Game"; } }
		public static string companyName { get { return ""; } }
		public static string bundleIdentifier { get { return "com.game"; } }
		public static string identifier { get { return bundleIdentifier; } }

		/// <summary>Logs the address (no browser is opened).</summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		/// <summary>Logs, calls OnApplicationQuit on the active objects and sets Engine.QuitRequested (the host
		/// ends its loop when it sees it).</summary>
		public static void Quit()
		{
			if (Engine.QuitRequested) return;
			Engine.QuitRequested = true;
			Debug.Log("Application.Quit");
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy) go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Counts the level names loaded so far, and gives at least 1. Unity instead returns the
		/// number of scenes in the build settings.
		/// </summary>
		public static int levelCount { get { return Math.Max(1, levels.Count); } }

		public static int loadedLevel { get { return loadedLevelValue; } }

		public static string loadedLevelName { get { return loadedLevelNameValue; } }

		public static bool isLoadingLevel { get; private set; }

		/// <summary>The level loads at the end of the frame: every root object not kept by DontDestroyOnLoad is
		/// destroyed (level scenes are not written, so the new level is empty).</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); isLoadingLevel = true; }

		public static void LoadLevel(int index) { LoadLevel(LevelName(index)); }

		public static AsyncOperation LoadLevelAsync(string levelName) { isLoadingLevel = true; return Engine.RequestLevel(levelName); }

		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(LevelName(index)); }

		/// <summary>Level indexes are given in the order the names are first loaded, from 1 (0 is the start scene).</summary>
		internal static int LevelIndex(string name)
		{
			if (levels.Count == 0) levels.Add("");
			int i = levels.IndexOf(name);
			if (i < 0) { levels.Add(name); i = levels.Count - 1; }
			return i;
		}

		/// <summary>
		/// An index not loaded yet gives the name "Level" plus the index, so LoadLevel(5) loads a
		/// level named "Level5". Unity instead reports an error for an index that is not in the
		/// build settings.
		/// </summary>
		static string LevelName(int index) { return index >= 0 && index < levels.Count ? levels[index] : "Level" + index; }

		internal static int SetLoadedLevel(string name)
		{
			loadedLevelValue = LevelIndex(name);
			loadedLevelNameValue = name;
			isLoadingLevel = false;
			return loadedLevelValue;
		}

		internal static void Reset()
		{
			levels.Clear();
			loadedLevelValue = 0;
			loadedLevelNameValue = "";
			isLoadingLevel = false;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
		Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
		Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26,
		Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34,
		Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41,
		Unknown = 42, Hungarian = 18
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	/// <summary>Game time follows the frame loop (Engine.Step); realtimeSinceStartup is the unscaled frame time.</summary>
	public static class Time
	{
		internal static double timeAsDouble, unscaledTimeAsDouble;

		public static float time { get { return (float)timeAsDouble; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)unscaledTimeAsDouble; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		/// <summary>
		/// This sums the unscaled frame steps, so its value stays the same within a frame, unlike
		/// Unity, which reads the real clock at each call.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)unscaledTimeAsDouble; } }
		/// <summary>
		/// No level load resets this, so it returns the whole game time, unlike Unity, which counts
		/// from the last level load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return (float)timeAsDouble; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// fixedTime equals time here, unlike Unity, where it advances in steps of fixedDeltaTime.
		/// </summary>
		public static float fixedTime { get { return (float)timeAsDouble; } }
		public static float maximumDeltaTime { get; set; } = 0.333333343f;

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			unscaledTimeAsDouble += seconds;
			// maximumDeltaTime is not applied here, unlike Unity, where deltaTime never exceeds
			// it. For example, a 1 s step with timeScale 1 gives deltaTime 1 rather than about
			// 0.333.
			deltaTime = seconds * timeScale;
			timeAsDouble += deltaTime;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
		}

		internal static void Reset()
		{
			timeAsDouble = unscaledTimeAsDouble = 0;
			deltaTime = unscaledDeltaTime = smoothDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	/// <summary>A 1280x720 landscape screen unless set with SetResolution.</summary>
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		/// <summary>
		/// Fixed at 96 whatever the display, unlike Unity, which reports the actual screen's dpi.
		/// </summary>
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static int sleepTimeout { get; set; } = -2;
		public static bool showCursor { get; set; } = true;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>This machine, as a desktop.</summary>
	public static class SystemInfo
	{
		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " desktop"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsVibration { get { return false; } }

		/// <summary>A stable hex id derived from the machine and user names.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	/// <summary>Log messages go to the console (Log to standard output, warnings and errors to standard error)
	/// and to Application.logMessageReceived; safe from any thread.</summary>
	public static class Debug
	{
		static readonly object gate = new object();

		public static bool isDebugBuild { get { return false; } }
		public static bool developerConsoleVisible { get; set; }

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (gate)
			{
				if (type == LogType.Log) Console.Out.WriteLine(text);
				else Console.Error.WriteLine(type + ": " + text);
				Application.RaiseLog(text, stackTrace ?? "", type);
			}
		}

		static string Trace() { return new System.Diagnostics.StackTrace(2, true).ToString(); }

		/// <summary>
		/// Log and LogWarning hand logMessageReceived an empty stack trace, unlike Unity, which by
		/// default passes the calling stack for these messages too.
		/// </summary>
		public static void Log(object message) { Write(LogType.Log, message, ""); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message, Trace()); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, Trace()); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), Trace()); }

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message, exception?.StackTrace);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", Trace()); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, Trace()); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	/// <summary>Key-value settings kept in DataFolder/PlayerPrefs.json (written on every change).</summary>
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Engine.DataFolder, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				string path = FilePath;
				if (values == null || loadedFrom != path)
				{
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
					loadedFrom = path;
				}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			lock (gate)
			{
				Values[key] = JsonSerializer.SerializeToElement(value);
				Save();
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			lock (gate) return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			lock (gate) return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			lock (gate) return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { lock (gate) { Values.Remove(key); Save(); } }

		public static void DeleteAll() { lock (gate) { Values.Clear(); Save(); } }

		public static void Save()
		{
			lock (gate)
			{
				Directory.CreateDirectory(Engine.DataFolder);
				File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
			}
		}

		internal static void Reset() { lock (gate) { values = null; loadedFrom = null; } }
	}
}
