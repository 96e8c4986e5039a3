// Stand-in for the Unity engine: input. Nothing is read from devices; the host and the tests feed keys,
// the mouse and touches through Engine.PressKey / SetMousePosition / SetTouches. The location service of a
// desktop is not enabled by the user, so starting it fails.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] pendingTouches, currentTouches = new Touch[0];
		internal static Vector3 mousePositionValue;

		internal static void Press(KeyCode key) { lock (pending) pending.Add(key); }

		internal static void SetTouches(Touch[] touches) { lock (pending) pendingTouches = touches ?? new Touch[0]; }

		/// <summary>At the start of a frame: keys pressed since the last frame go down, those down go up.</summary>
		internal static void NextFrame()
		{
			lock (pending)
			{
				up = down;
				down = new HashSet<KeyCode>(pending);
				pending.Clear();
				currentTouches = pendingTouches ?? new Touch[0];
				pendingTouches = null;
			}
		}

		internal static void Reset()
		{
			lock (pending)
			{
				pending.Clear();
				down = new HashSet<KeyCode>();
				up = new HashSet<KeyCode>();
				pendingTouches = null;
				currentTouches = new Touch[0];
				mousePositionValue = Vector3.zero;
				location = new LocationService();
			}
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Reads the same set as GetKeyDown, so a key counts as held only in the one frame after it
		/// was pressed. In Unity, GetKey stays true for every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// The name is parsed case-insensitively as a KeyCode member, and an unknown name gives
		/// false. Unity takes its own key names such as "left shift" and throws for a name it does
		/// not know.
		/// </summary>
		public static bool GetKeyDown(string name) { return System.Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
		public static bool GetKey(string name) { return System.Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
		public static bool GetKeyUp(string name) { return System.Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k); }
		public static bool anyKey { get { return down.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static string inputString { get { return ""; } }

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return mousePositionValue; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static bool mousePresent { get { return true; } }

		/// <summary>
		/// Gives 0 for any axis name, and the button methods below give false for any name. Unity
		/// reads the axes set up in its input settings and throws for a name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }

		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get { return false; } }
		public static bool simulateMouseWithTouches { get; set; } = true;

		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static LocationService location { get; private set; } = new LocationService();
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }

	public struct LocationInfo
	{
		public float latitude { get; internal set; }
		public float longitude { get; internal set; }
		public float altitude { get; internal set; }
		public float horizontalAccuracy { get; internal set; }
		public float verticalAccuracy { get; internal set; }
		public double timestamp { get; internal set; }
	}

	public class LocationService
	{
		public bool isEnabledByUser { get { return false; } }
		public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
		public LocationInfo lastData { get { return new LocationInfo(); } }

		public void Start() { status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
		public void Start(float desiredAccuracyInMeters) { Start(); }
		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
		Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
		KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		F13 = 294, F14 = 295, F15 = 296,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310,
		LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
	}
}
