// Stand-in for the Unity engine's animation types: Animation (legacy) with its AnimationStates, AnimationClip,
// AnimationEvent, WrapMode, AnimationCullingType, and Animator. Plain, holding what the code sets:
// an animation started with Play has ended by the next frame (at the end of its frame it has run to its end,
// and the events of its clip on the way have been sent).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2 }

	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnClipBounds = 2, BasedOnUserBounds = 3, Always = AlwaysAnimate }

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public float length { get; set; }
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public int intParameter { get; set; }
		public float time { get; set; }
	}

	/// <summary>The state of one clip in an Animation: where it is (time), how fast it runs (speed).</summary>
	public sealed class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
		public string name { get; private set; }
		internal AnimationClip clip { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		private static readonly List<Animation> g_played = new List<Animation>();
		private Book m_book;
		private AnimationState m_playing;
		private int m_playFrame = -1;
		private AnimationClip m_clip;

		// The states by name and the queue, with the Animation they belong to (not an engine-object field, so that
		// Instantiate leaves it pointing at the original): a copy makes its own the first time it uses them.
		private sealed class Book
		{
			internal Animation owner;
			internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			internal Queue<string> queued = new Queue<string>();
		}

		private Book Own()
		{
			if (m_book == null) m_book = new Book { owner = this };
			else if (!ReferenceEquals(m_book.owner, this))
			{
				Book copy = new Book { owner = this, queued = new Queue<string>(m_book.queued) };
				foreach (AnimationState s in m_book.states.Values)
					copy.states[s.name] = new AnimationState(s.name, s.clip) { time = s.time, speed = s.speed, enabled = s.enabled, wrapMode = s.wrapMode };
				m_playing = m_playing != null ? copy.states[m_playing.name] : null;
				m_book = copy;
			}
			return m_book;
		}

		/// <summary>The default clip; one that the scene would hold is a blank clip here.</summary>
		public AnimationClip clip
		{
			get { return m_clip ?? (m_clip = new AnimationClip { name = string.Empty }); }
			set { m_clip = value; }
		}
		public bool playAutomatically { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }

		/// <summary>The state of a clip by name; one that the scene would hold is made when first asked for.</summary>
		public AnimationState this[string name]
		{
			get
			{
				Dictionary<string, AnimationState> states = Own().states;
				if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState(name, null);
				if (state.clip == null && m_clip != null && m_clip.name == name) state.clip = m_clip;
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = this[newName];
			state.clip = clip;
		}

		public bool isPlaying { get { return m_playing != null && m_playFrame == Time.frameCount; } }
		public bool IsPlaying(string animation) { return isPlaying && m_playing.name == animation; }

		public bool Play() { return Play(clip.name); }
		public bool Play(string animation)
		{
			Own().queued.Clear();
			Start(this[animation], Time.frameCount);
			return true;
		}

		/// <summary>Plays after the one that is playing has ended (the next frame), or now when none is.</summary>
		public AnimationState PlayQueued(string animation)
		{
			if (isPlaying) Own().queued.Enqueue(animation);
			else Start(this[animation], Time.frameCount);
			return this[animation];
		}

		private void Start(AnimationState state, int frame)
		{
			state.enabled = true;
			m_playing = state;
			m_playFrame = frame;
			if (!g_played.Contains(this)) g_played.Add(this);
		}

		/// <summary>Stops every clip and rewinds it.</summary>
		public void Stop()
		{
			Book book = Own();
			book.queued.Clear();
			foreach (AnimationState state in book.states.Values) { state.enabled = false; state.time = 0f; }
			m_playing = null;
		}

		/// <summary>Would pose the object at the states' times; there is no pose to set here.</summary>
		public void Sample() { }

		// End of the frame: what was played this frame runs to its end, sending the events of its clip on the way;
		// a queued one starts the next frame.
		internal static void EndOfFrame()
		{
			foreach (Animation anim in g_played.ToArray())
			{
				g_played.Remove(anim);
				if (anim.m_destroyed || anim.m_playing == null || anim.m_playFrame != Time.frameCount) continue;
				AnimationState state = anim.m_playing;
				float from = state.time;
				float to = state.speed > 0f ? state.length : state.speed < 0f ? 0f : from;
				state.time = to;
				state.enabled = false;
				if (state.clip != null) anim.SendEvents(state.clip, Mathf.Min(from, to), Mathf.Max(from, to));
				Queue<string> queued = anim.Own().queued;
				if (queued.Count > 0) anim.Start(anim[queued.Dequeue()], Time.frameCount + 1);
			}
		}

		internal static void Forget() { g_played.Clear(); }

		private void SendEvents(AnimationClip played, float from, float to)
		{
			foreach (AnimationEvent evt in played.m_events.Where(e => e.time >= from && e.time <= to).OrderBy(e => e.time).ToArray())
			{
				if (gameObject == null || gameObject.m_destroyed) return;
				bool received = false;
				foreach (Component c in gameObject.m_components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_destroyed) continue;
					MethodInfo m = Engine.FindMethod(c.GetType(), evt.functionName);
					if (m == null) continue;
					ParameterInfo[] ps = m.GetParameters();
					object value = ps.Length == 0 ? null : ps[0].ParameterType == typeof(AnimationEvent) ? (object)evt : evt.intParameter;
					received |= Engine.Invoke(c, evt.functionName, value);
				}
				if (!received) Debug.LogError("AnimationEvent '" + evt.functionName + "' has no receiver! (" + name + ")");
			}
		}
	}

	public class Animator : Behaviour
	{
	}
}
