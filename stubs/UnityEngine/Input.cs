// Headless stand-in for Unity's Input: touches, mouse, keys and sensors set by the start program or a test.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Vector2[] touches = new Vector2[0];
		static bool mouseDown;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>The current touches, in screen pixels, until set again.</summary>
		public static void SetTouches(params Vector2[] screenPositions) { touches = (Vector2[])screenPositions.Clone(); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return new Touch(touches[index]); }

		public static Vector3 mousePosition { get; set; }
		public static void SetMouseButton(bool isDown) { mouseDown = isDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }

		/// <summary>GetKeyDown(key) is true during the next frame only.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; }

		internal static void BeginFrame()
		{
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void EndFrame() { down.Clear(); }

		internal static void Reset()
		{
			touches = new Vector2[0];
			mouseDown = false;
			pressed.Clear();
			down.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
		}
	}
}
