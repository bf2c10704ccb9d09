// Stand-in for the Unity engine: Input (keys, axis, mouse, touches, tilt) and Screen, set by the start program (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space = 32, P = 112, Keypad0 = 256 }
	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3? tap;
		static bool held, clicked, touch;

		public static Vector3 acceleration;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

		// Driving, for the start program and tests.
		public static void PressKey(KeyCode key) => pressed.Add(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		// A tap on a touch screen: a touch, and the mouse click the engine makes of it.
		public static void Tap(Vector3 screenPos) { tap = screenPos; touch = true; }
		// A mouse click, as on a PC: no touch.
		public static void Click(Vector3 screenPos) { tap = screenPos; touch = false; }

		internal static void Latch()
		{
			down.Clear(); down.UnionWith(pressed); pressed.Clear();
			clicked = false;
			if (tap is Vector3 p)
			{
				mousePosition = p; held = clicked = true; tap = null;
				touches = touch ? new[] { new Touch { phase = TouchPhase.Began, position = p } } : new Touch[0];
			}
			else if (held) { held = false; touches = new Touch[0]; }
		}

		internal static void Reset()
		{
			pressed.Clear(); down.Clear(); axes.Clear(); tap = null; held = clicked = false;
			acceleration = mousePosition = Vector3.zero; touches = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}
}
