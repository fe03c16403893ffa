// Stand-in for the Unity engine's Input and Caching: no touch screen here; the player's commands stand for taps.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
