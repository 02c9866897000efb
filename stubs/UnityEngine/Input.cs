// A plain stand-in for the Unity 3 engine API: Input (keys, axes, mouse, touches) set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Minus, Equals, LeftBracket, RightBracket,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight
	}

	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static bool[] s_mouseHeld = new bool[3];
		static bool[] s_mouseDown = new bool[3];

		public static Vector3 mousePosition;
		/// <summary>
		/// Stays LandscapeLeft unless the host assigns it; in Unity it follows the device's
		/// physical orientation.
		/// </summary>
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int a_index) { return touches[a_index]; }

		// ---- host setters ----

		// Down this frame, held until ReleaseKey.
		public static void PressKey(KeyCode a_key)
		{
			s_held.Add(a_key);
			s_down.Add(a_key);
		}

		// Up this frame.
		public static void ReleaseKey(KeyCode a_key)
		{
			s_held.Remove(a_key);
		}

		public static void SetAxis(string a_axis, float a_value)
		{
			s_axes[a_axis] = a_value;
		}

		// Down or up for one frame, held while true.
		public static void SetMouseButton(int a_button, bool a_pressed)
		{
			if (a_pressed && !s_mouseHeld[a_button])
				s_mouseDown[a_button] = true;
			s_mouseHeld[a_button] = a_pressed;
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			Array.Clear(s_mouseDown, 0, 3);
		}

		internal static void Reset()
		{
			EndFrame();
			s_held.Clear();
			s_axes.Clear();
			Array.Clear(s_mouseHeld, 0, 3);
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}

		// ---- what the game reads ----

		public static bool GetKey(KeyCode a_key) { return s_held.Contains(a_key); }
		public static bool GetKeyDown(KeyCode a_key) { return s_down.Contains(a_key); }
		public static bool GetKey(string a_name) { return GetKey(Key(a_name)); }
		public static bool GetKeyDown(string a_name) { return GetKeyDown(Key(a_name)); }

		/// <summary>
		/// Returns the value the host last set, at once and unsmoothed, and 0 for an axis never
		/// set; Unity smooths keyboard axes over time and throws an ArgumentException for an axis
		/// missing from its input settings.
		/// </summary>
		public static float GetAxis(string a_axis)
		{
			float v;
			return s_axes.TryGetValue(a_axis, out v) ? v : 0f;
		}

		public static bool GetMouseButton(int a_button) { return s_mouseHeld[a_button]; }
		public static bool GetMouseButtonDown(int a_button) { return s_mouseDown[a_button]; }

		// Key names as Unity spells them: KeyCode names case-insensitively, digits and a few symbols (the host types them too).
		public static KeyCode Key(string a_name)
		{
			switch (a_name)
			{
				case "-": return KeyCode.Minus;
				case "=": return KeyCode.Equals;
				case "[": return KeyCode.LeftBracket;
				case "]": return KeyCode.RightBracket;
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			if (a_name.Length == 1 && char.IsDigit(a_name[0]))
				return KeyCode.Alpha0 + (a_name[0] - '0');
			return (KeyCode)Enum.Parse(typeof(KeyCode), a_name, true);
		}
	}
}
