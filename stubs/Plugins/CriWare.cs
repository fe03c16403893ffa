// Stand-in for the CriWare plug-in (CRI ADX2 sound, CRI Mana movies): plain components holding what the code sets.
// Sounds and movies do not play: a started one has ended by the next frame.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error }
	private int m_playFrame = -1;
	private bool m_paused;
	public bool use3dPositioning { get; set; }
	public bool androidUseLowLatencyVoicePool { get; set; }
	/// <summary>Milliseconds played: nothing plays here.</summary>
	public long time { get { return 0; } }
	public string cueName { get; set; } = string.Empty;
	public string cueSheet { get; set; } = string.Empty;
	public float volume { get; set; } = 1f;
	public bool loop { get; set; }
	public Status status { get { return m_playFrame < 0 ? Status.Stop : m_playFrame == Time.frameCount ? Status.Playing : Status.PlayEnd; } }
	public void Play() { m_playFrame = Time.frameCount; }
	public void Play(int cueId) { m_playFrame = Time.frameCount; }
	public void Play(string cueName) { this.cueName = cueName; m_playFrame = Time.frameCount; }
	public void Stop() { m_playFrame = -1; }
	public void Pause(bool sw) { m_paused = sw; }
	public bool IsPaused() { return m_paused; }
}

/// <summary>The cue sheets that the game has added, by name.</summary>
public static class CriAtom
{
	private static readonly System.Collections.Generic.Dictionary<string, CriAtomExAcb> g_sheets = new System.Collections.Generic.Dictionary<string, CriAtomExAcb>();
	public static void AddCueSheet(string name, string acbFile, string awbFile) { g_sheets[name] = new CriAtomExAcb(); }
	public static void RemoveCueSheet(string name) { g_sheets.Remove(name); }
	public static CriAtomExAcb GetAcb(string name) { CriAtomExAcb acb; return g_sheets.TryGetValue(name, out acb) ? acb : null; }
}

public static class CriAtomEx
{
	public struct CueInfo
	{
		public int id;
		public string name;
		public long length;
	}
	public static void AttachDspBusSetting(string settingName) { }
}

/// <summary>A cue sheet: no sound files are read here, so it holds no cues.</summary>
public class CriAtomExAcb
{
	public CriAtomEx.CueInfo[] GetCueInfoList() { return new CriAtomEx.CueInfo[0]; }
	public bool GetCueInfo(int cueId, out CriAtomEx.CueInfo info) { info = new CriAtomEx.CueInfo { id = cueId }; return false; }
}

namespace CriMana
{
	public class MovieInfo
	{
		public uint width, height, dispWidth, dispHeight;
	}

	public class Player
	{
		public enum Status { Stop, Dechead, WaitPrep, Prep, Ready, Playing, PlayEnd, Error }
		private int m_startFrame = -1;
		public MovieInfo movieInfo { get; } = new MovieInfo();
		public Status status { get { return m_startFrame < 0 ? Status.Stop : m_startFrame == Time.frameCount ? Status.Playing : Status.PlayEnd; } }
		public string file { get; private set; }
		public float volume { get; private set; } = 1f;
		public bool SetFile(object binder, string moviePath) { file = moviePath; return true; }
		public void SetVolume(float volume) { this.volume = volume; }
		public void Prepare() { }
		public void Start() { m_startFrame = Time.frameCount; }
		public void Stop() { m_startFrame = -1; }
		public long GetTime() { return 0; }
	}
}

public class CriManaMovieController : MonoBehaviour
{
	public CriMana.Player player { get; } = new CriMana.Player();
	public Material material { get; set; }
}
