// Stand-in for the Unity engine's rendering, audio and animation types: plain, holding the state that the code sets.
// An animation started with Play has ended by the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		private string m_playing;
		private int m_playFrame = -1;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; }
		public bool isPlaying { get { return m_playing != null && m_playFrame == Time.frameCount; } }
		public bool Play() { return Play(clip != null ? clip.name : string.Empty); }
		public bool Play(string animation) { m_playing = animation; m_playFrame = Time.frameCount; return true; }
		public bool IsPlaying(string animation) { return isPlaying && m_playing == animation; }
		public void Stop() { m_playing = null; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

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
		public Object mainAsset { get { return Load(name); } }
		/// <summary>An asset by name: a blank placeholder, the same one each time.</summary>
		public Object Load(string assetName) { return Load(assetName, typeof(Object)); }
		public Object Load(string assetName, System.Type type)
		{
			if (!m_assets.TryGetValue(assetName, out Object asset)) m_assets[assetName] = asset = Resources.Load(assetName, type);
			return asset;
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
		private int m_playFrame = -1;
		/// <summary>A particle effect has ended by the next frame.</summary>
		public bool isPlaying { get { return m_playFrame == Time.frameCount; } }
		public bool IsAlive() { return isPlaying; }
		public void Play() { m_playFrame = Time.frameCount; }
		public void Stop() { m_playFrame = -1; }
	}
}
