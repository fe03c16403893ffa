// Stand-in for the Unity engine's Input (Touch, TouchPhase, KeyCode): no touch screen or mouse here; the player's commands
// stand for taps, and its `key` command holds a key down for some frames (Hold). It holds what the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode { None = 0, A = 'a', D = 'd', I = 'i', J = 'j', K = 'k', L = 'l', S = 's', W = 'w' }

	public static class Input
	{
		private static readonly Touch[] g_touches = new Touch[0];

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return button == 0 && g_tapFrame == Time.frameCount; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && g_tapFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && g_tapFrame + 1 == Time.frameCount; }

		private static int g_tapFrame = -1;
		/// <summary>A tap on the screen (the player's `tap`): the button goes down in the next frame and up in the one after.</summary>
		public static void Tap() { g_tapFrame = Time.frameCount; }

		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch[] touches { get { return (Touch[])g_touches.Clone(); } }
		public static int touchCount { get { return g_touches.Length; } }
		/// <summary>A touch of this frame by index; there are none here, so any index is out of range.</summary>
		public static Touch GetTouch(int index) { return g_touches[index]; }

		// Keys held down: frames left; keys pressed in this frame.
		private static readonly Dictionary<KeyCode, int> g_held = new Dictionary<KeyCode, int>();
		private static readonly HashSet<KeyCode> g_down = new HashSet<KeyCode>();

		public static bool anyKeyDown { get { return g_down.Count > 0; } }
		public static bool GetKey(KeyCode key) { return g_held.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { return g_down.Contains(key); }

		/// <summary>Not a Unity API (the player's `key` command): holds the key down for the next frames, pressed in the first.</summary>
		public static void Hold(KeyCode key, int frames)
		{
			g_held[key] = System.Math.Max(1, frames);
			g_down.Add(key);
		}

		internal static void EndOfFrame()
		{
			g_down.Clear();
			foreach (KeyCode key in new List<KeyCode>(g_held.Keys)) if (--g_held[key] <= 0) g_held.Remove(key);
		}

		internal static void Reset()
		{
			g_tapFrame = -1;	// the clock starts again: the last run's tap is not this one's
			g_down.Clear();
			g_held.Clear();
		}
	}
}
