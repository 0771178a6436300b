// Stand-in for the Unity engine: Input. The host sets the touches, mouse, keys and axes of each
// frame; keys pressed or released this frame are told by the last frame's state.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only seven of Unity's key codes exist here, each with the number Unity gives it.
	/// </summary>
	public enum KeyCode { None = 0, Space = 32, E = 101, Q = 113, R = 114, Escape = 27, Keypad1 = 257 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldBefore.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(ToKey(name)); }
		/// <summary>
		/// An unknown name becomes KeyCode.None, so GetKeyDown returns false unless None is held,
		/// whereas Unity throws an ArgumentException for an unknown key name.
		/// </summary>
		static KeyCode ToKey(string name) { return System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None; }

		/// <summary>
		/// Only button 0 is ever set, by SetMouse, so buttons 1 and 2 always read as up here.
		/// </summary>
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !buttonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && buttonsBefore[button]; }

		/// <summary>
		/// An axis that was never set reads as 0 here, whereas Unity throws an ArgumentException
		/// for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		// ---- set by the host, for the coming frame
		public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }
		public static void SetMouse(Vector3 position, bool leftButton) { mousePosition = position; buttons[0] = leftButton; }
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void Reset()
		{
			touches = new Touch[0];
			held.Clear(); heldBefore.Clear(); axes.Clear();
			System.Array.Clear(buttons, 0, 3); System.Array.Clear(buttonsBefore, 0, 3);
			mousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			heldBefore.Clear();
			heldBefore.UnionWith(held);
			buttons.CopyTo(buttonsBefore, 0);
		}
	}
}
