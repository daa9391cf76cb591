// Stand-in for the Unity engine: Input. Keys, virtual buttons, axes, mouse and tilt are set by the
// host's commands; a key or button is one held name, so GetKey(KeyCode.W) and GetButton("W") agree.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Clear, Return, Pause, Escape, Space, Exclaim, DoubleQuote, Hash, Dollar, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Colon, Semicolon, Less, Equals, Greater, Question, At, LeftBracket, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, Numlock, CapsLock, ScrollLock,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, LeftCommand, RightCommand, LeftWindows, RightWindows, AltGr, Help, Print, SysReq, Break, Menu,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> releaseAtFrameEnd = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Vector2 mouseScrollDelta;
		public static bool multiTouchEnabled = true;
		/// <summary>
		/// No touch is ever reported: touchCount is fixed at 0 and touches is always empty, so the
		/// host has no way to feed touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host: the name goes down now and stays held until Release.</summary>
		public static void Press(string name) { if (held.Add(name)) down.Add(name); }
		/// <summary>Host: the name comes up now.</summary>
		public static void Release(string name) { if (held.Remove(name)) up.Add(name); }
		/// <summary>Host: pressed and released within the next frame, as a quick tap.</summary>
		public static void Tap(string name) { Press(name); up.Add(name); releaseAtFrameEnd.Add(name); }
		/// <summary>Host: sets a virtual axis (also "Mouse X", "Mouse Y", "Mouse ScrollWheel").</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			foreach (var n in releaseAtFrameEnd) held.Remove(n);
			releaseAtFrameEnd.Clear();
		}
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); releaseAtFrameEnd.Clear(); axes.Clear();
			mousePosition = acceleration = Vector3.zero;
			mouseScrollDelta = Vector2.zero;
		}

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		/// <summary>
		/// Always empty here, unlike Unity, which gives the characters typed this frame.
		/// </summary>
		public static string inputString { get { return ""; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("Mouse" + button); }
		/// <summary>
		/// Returns the value the host set, with no smoothing, unlike Unity's input manager axes;
		/// pressing keys or buttons never moves an axis here.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static void ResetInputAxes() { axes.Clear(); }
	}
}
