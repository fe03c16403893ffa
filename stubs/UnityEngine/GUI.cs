// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout, GUIStyle, GUIUtility. Plain: nothing is drawn
// and nobody clicks, so buttons are never pressed and fields, sliders and scroll views give back what they were given.
namespace UnityEngine
{
	public class GUIStyle
	{
		public float fixedHeight { get; set; }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return false; }
		public static void Label(string text) { }
		public static void Label(Texture image, GUIStyle style) { }
		public static float HorizontalSlider(float value, float leftValue, float rightValue) { return value; }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public class GUIUtility
	{
		/// <summary>The system clipboard: held here (the game reaches it by reflection, as an internal member).</summary>
		internal static string systemCopyBuffer { get; set; } = string.Empty;
	}
}
