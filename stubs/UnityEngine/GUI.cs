// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout, GUIStyle, GUIUtility. Plain: nothing is drawn;
// the texts of the last OnGUI pass are kept (the player's `labels` prints them), a button is pressed only by Press
// (the player's `gui` command), and fields, sliders and scroll views give back what they were given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public float fixedHeight { get; set; }
	}

	public static class GUI
	{
		private static readonly List<string> g_drawn = new List<string>();
		private static string g_press;

		/// <summary>The texts of the labels, boxes and buttons of the last OnGUI pass.</summary>
		public static IReadOnlyList<string> drawn { get { return g_drawn; } }
		/// <summary>A tap on the button of this text: the next such button drawn answers true, once.</summary>
		public static void Press(string text) { g_press = text; }

		internal static void BeginPass() { g_drawn.Clear(); }
		internal static void Draw(string text) { g_drawn.Add(text); }
		internal static bool Pressed(string text)
		{
			Draw(text);
			if (g_press != text) return false;
			g_press = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static void Label(Rect position, string text) { Draw(text); }
		public static void Box(Rect position, string text) { Draw(text); }
		public static string TextField(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return GUI.Pressed(text); }
		public static void Label(string text) { GUI.Draw(text); }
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
