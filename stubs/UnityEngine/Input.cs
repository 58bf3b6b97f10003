// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity is not rebuilt here):
// the host sets what the keyboard, mouse and touch screen report for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static HashSet<KeyCode> nextKeysDown = new HashSet<KeyCode>();
		private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static bool[] nextMouse = new bool[9];
		private static bool[] mouse = new bool[9];
		private static Touch[] nextTouches = new Touch[0];
		private static Touch[] frameTouches = new Touch[0];
		private static Vector3 nextMousePosition;

		public static Vector3 mousePosition;

		// ---- host side: what the next frame reports

		public static void PressKeyNextFrame(KeyCode key)
		{
			nextKeysDown.Add(key);
		}

		// button 0 is the left mouse button
		public static void SetMouseNextFrame(int button, bool down, bool held, bool up, Vector3 position)
		{
			// Nine slots hold three flags for each of buttons 0 to 2; held is stored as given and
			// is not set by down, unlike in Unity.
			nextMouse[button * 3] = down;
			nextMouse[button * 3 + 1] = held;
			nextMouse[button * 3 + 2] = up;
			nextMousePosition = position;
		}

		public static void SetTouchesNextFrame(params Touch[] touches)
		{
			nextTouches = touches;
		}

		internal static void BeginFrame()
		{
			keysDown = nextKeysDown;
			nextKeysDown = new HashSet<KeyCode>();
			mouse = nextMouse;
			nextMouse = new bool[9];
			frameTouches = nextTouches;
			nextTouches = new Touch[0];
			mousePosition = nextMousePosition;
		}

		/// <summary>
		/// What the host set lasts one frame: a held button must be set again for every frame,
		/// while Unity reports it until it is released.
		/// </summary>
		internal static void EndFrame()
		{
			keysDown.Clear();
			mouse = new bool[9];
			frameTouches = new Touch[0];
		}

		// ---- game side

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouse[button * 3];
		}

		public static bool GetMouseButton(int button)
		{
			return mouse[button * 3 + 1];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouse[button * 3 + 2];
		}

		public static int touchCount
		{
			get { return frameTouches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])frameTouches.Clone(); }
		}
	}
}
