// Stand-in for the Unity engine's renderers and what they draw with: Renderer, MeshRenderer, SkinnedMeshRenderer,
// SkinQuality, Material, Shader, RenderSettings. Plain, holding what the code sets; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_material;
		public bool enabled { get; set; } = true;
		/// <summary>The renderer's material; the one a scene would hold is a blank material here.</summary>
		public Material material
		{
			get { return m_material ?? (m_material = new Material { name = name }); }
			set { m_material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public enum SkinQuality { Auto = 0, Bone4 = 4 }

	public class SkinnedMeshRenderer : Renderer
	{
		public SkinQuality quality { get; set; }
	}

	public class Shader : Object
	{
		/// <summary>No shaders are shipped: a blank shader of that name, as a missing asset gives a blank placeholder.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>A material: a shader and its named properties (mainTexture is "_MainTex", color is "_Color").</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return m_colors.TryGetValue("_Color", out Color c) ? c : Color.white; } set { SetColor("_Color", value); } }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
		private Texture GetTexture(string propertyName) { return m_textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}
}
