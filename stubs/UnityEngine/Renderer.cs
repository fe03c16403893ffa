// Stand-in for the Unity engine's renderers: plain, holding what the code sets.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		/// <summary>A plain orthographic view: screen points map to world points one to one.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}
}
