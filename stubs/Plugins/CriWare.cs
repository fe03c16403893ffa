// Stand-in for the CriWare plug-in (CRI ADX2 sound, CRI Mana movies): plain components holding what the code sets.
// Nothing is heard. A cue sheet's .acb stand-in file is a plain list of its cues, one a line: "id name length-in-ms";
// a cue of known length plays that long on the simulated clock; any other sound or movie has ended by the next frame.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error }
	private int m_playFrame = -1;
	private bool m_paused;
	private float m_played;		// seconds played before the last pause
	private float m_resumed;	// Time.time when it last started or resumed
	private long m_length;		// the cue's length in ms (0: unknown)
	public bool use3dPositioning { get; set; }
	public bool androidUseLowLatencyVoicePool { get; set; }
	/// <summary>Milliseconds played, on the simulated clock.</summary>
	public long time { get { return m_playFrame < 0 ? 0 : (long)((m_played + (m_paused ? 0f : Time.time - m_resumed)) * 1000f); } }
	public string cueName { get; set; } = string.Empty;
	public string cueSheet { get; set; } = string.Empty;
	public float volume { get; set; } = 1f;
	public bool loop { get; set; }
	public Status status
	{
		get
		{
			if (m_playFrame < 0) return Status.Stop;
			if (m_length <= 0) return m_playFrame == Time.frameCount ? Status.Playing : Status.PlayEnd;
			return loop || time < m_length ? Status.Playing : Status.PlayEnd;
		}
	}
	public void Play() { Play(cueName); }
	public void Play(int cueId) { PlayCue(CriAtom.GetAcb(cueSheet)?.Find(cueId, null)); }
	public void Play(string cueName) { this.cueName = cueName; PlayCue(CriAtom.GetAcb(cueSheet)?.Find(-1, cueName)); }
	private void PlayCue(CriAtomEx.CueInfo? cue)
	{
		m_length = cue?.length ?? 0;
		m_playFrame = Time.frameCount;
		m_played = 0f;
		m_resumed = Time.time;
		m_paused = false;
	}
	public void Stop() { m_playFrame = -1; }
	public void Pause(bool sw)
	{
		if (sw == m_paused) return;
		if (sw) m_played += Time.time - m_resumed; else m_resumed = Time.time;
		m_paused = sw;
	}
	public bool IsPaused() { return m_paused; }
}

/// <summary>The cue sheets that the game has added, by name.</summary>
public static class CriAtom
{
	private static readonly System.Collections.Generic.Dictionary<string, CriAtomExAcb> g_sheets = new System.Collections.Generic.Dictionary<string, CriAtomExAcb>();
	public static void AddCueSheet(string name, string acbFile, string awbFile) { g_sheets[name] = new CriAtomExAcb(acbFile); }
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

/// <summary>A cue sheet: the cues listed in its .acb stand-in file (none when there is no such file).</summary>
public class CriAtomExAcb
{
	private readonly System.Collections.Generic.List<CriAtomEx.CueInfo> m_cues = new System.Collections.Generic.List<CriAtomEx.CueInfo>();
	public CriAtomExAcb(string acbFile)
	{
		// A relative path is under StreamingAssets, as the plug-in reads it.
		if (!string.IsNullOrEmpty(acbFile) && !System.IO.Path.IsPathRooted(acbFile)) acbFile = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, acbFile);
		if (string.IsNullOrEmpty(acbFile) || !System.IO.File.Exists(acbFile)) return;
		foreach (string line in System.IO.File.ReadAllLines(acbFile))
		{
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3) m_cues.Add(new CriAtomEx.CueInfo { id = int.Parse(words[0]), name = words[1], length = long.Parse(words[2]) });
		}
	}
	internal CriAtomEx.CueInfo? Find(int cueId, string cueName)
	{
		foreach (CriAtomEx.CueInfo cue in m_cues) if (cue.id == cueId || (cueName != null && cue.name == cueName)) return cue;
		return null;
	}
	public CriAtomEx.CueInfo[] GetCueInfoList() { return m_cues.ToArray(); }
	public bool GetCueInfo(int cueId, out CriAtomEx.CueInfo info)
	{
		CriAtomEx.CueInfo? cue = Find(cueId, null);
		info = cue ?? new CriAtomEx.CueInfo { id = cueId };
		return cue != null;
	}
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
