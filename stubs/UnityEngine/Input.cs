// Stand-in for the Unity engine's Input (Touch, TouchPhase, KeyCode): no touch screen, mouse or keyboard here;
// the player's commands stand for taps. Plain: no touches, no keys or buttons down; it holds what the code sets.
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

		public static bool anyKeyDown { get { return false; } }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
