// Stand-in for the Unity engine's assets and media: AudioClip, TextAsset, AssetBundle, AudioSource, ParticleSystem;
// plain, holding the state that the code sets. A sound or a particle effect started with Play has ended by the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class TextAsset : Object
	{
		public string text { get; set; } = string.Empty;
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
		internal byte[] m_bytes;
		private TextAsset m_text;
		/// <summary>The bundle's main asset: a texture when the downloaded file is an image (PNG or JPEG), its text as a TextAsset when
		/// it is other data (a chart, a setting), else (empty) a blank placeholder.</summary>
		public Object mainAsset
		{
			get
			{
				if (Texture2D.IsImage(m_bytes)) return Texture2D.FromImage(m_bytes, name);
				if (Listed() != null) return Load(Listed()[0].Key);
				if (m_bytes != null && m_bytes.Length > 0) return m_text ?? (m_text = new TextAsset { name = name, text = System.Text.Encoding.UTF8.GetString(m_bytes) });
				return Load(name);
			}
		}
		/// <summary>An asset by name: a blank placeholder, the same one each time; none when the download failed (no data).</summary>
		public Object Load(string assetName) { return Load(assetName, typeof(Object)); }
		public Object Load(string assetName, System.Type type)
		{
			if (m_bytes == null) return null;
			if (type == typeof(Object) && Listed() != null)
			{
				foreach (var listed in Listed()) if (listed.Key == assetName) type = System.Type.GetType("UnityEngine." + listed.Value) ?? type;
			}
			if (!m_assets.TryGetValue(assetName, out Object asset)) m_assets[assetName] = asset = Resources.Load(assetName, type);
			return asset;
		}
		/// <summary>A bundle whose file starts "#assets" lists its assets, one "Name Type" a line (the first is the main asset),
		/// so that each loads as a blank placeholder of its type (a model's prefab, its textures, a motion's clip).</summary>
		private List<KeyValuePair<string, string>> Listed()
		{
			if (m_bytes == null || m_bytes.Length < 7 || System.Text.Encoding.ASCII.GetString(m_bytes, 0, 7) != "#assets") return null;
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (string line in System.Text.Encoding.UTF8.GetString(m_bytes).Split('\n').Skip(1))
			{
				string[] words = line.Trim().Split(' ');
				if (words.Length == 2) list.Add(new KeyValuePair<string, string>(words[0], words[1]));
			}
			return list;
		}
		public AssetBundleRequest LoadAsync(string assetName, System.Type type) { return new AssetBundleRequest { asset = Load(assetName, type) }; }
		public void Unload(bool unloadAllLoadedObjects) { m_assets.Clear(); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private int m_playFrame = -1;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		/// <summary>Where in the clip it is, in seconds: held as the code sets it.</summary>
		public float time { get; set; }
		/// <summary>A clip has ended by the next frame.</summary>
		public bool isPlaying { get { return m_playFrame == Time.frameCount; } }
		public void Play() { m_playFrame = Time.frameCount; }
		public void PlayOneShot(AudioClip clip) { m_playFrame = Time.frameCount; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { m_playFrame = Time.frameCount; }
		public void Stop() { m_playFrame = -1; }
	}
}

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>One particle: plain values, as the code reads and sets them.</summary>
		public struct Particle
		{
			public float lifetime { get; set; }
			public float startLifetime { get; set; }
			public Color color { get; set; }
		}

		private Particle[] m_particles = new Particle[0];
		private int m_playFrame = -1;
		/// <summary>No particles are emitted here: those the code has set, until it clears them.</summary>
		public int particleCount { get { return m_particles.Length; } }
		public int GetParticles(Particle[] particles)
		{
			int n = System.Math.Min(particles.Length, m_particles.Length);
			System.Array.Copy(m_particles, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			m_particles = new Particle[System.Math.Min(size, particles.Length)];
			System.Array.Copy(particles, m_particles, m_particles.Length);
		}
		public void Clear() { m_particles = new Particle[0]; }
		/// <summary>A particle effect has ended by the next frame.</summary>
		public bool isPlaying { get { return m_playFrame == Time.frameCount; } }
		public bool IsAlive() { return isPlaying; }
		public void Play() { m_playFrame = Time.frameCount; }
		public void Stop() { m_playFrame = -1; }
	}
}
