// Stand-in for the Unity engine: the legacy Animation component. Clips are blank (no art): each has
// a name, a length the host gives and its events; playing one runs its time and fires its events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public float weight;
		public WrapMode wrapMode;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return clip.length > 0 ? time / clip.length : 0; } set { time = value * clip.length; } }
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		/// <summary>Host-side: gives the component a clip, as the scene's animation list does.</summary>
		public void AddClip(AnimationClip newClip, string newName)
		{
			newClip.name = newName;
			states[newName] = new AnimationState { clip = newClip, wrapMode = newClip.wrapMode };
			if (clip == null) clip = newClip;
		}

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }

		/// <summary>Poses the enabled states at their time; the clips are blank, so there is nothing to pose.</summary>
		public void Sample() { }

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Plays the clip from its start (its end when the speed is negative), stopping the others.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState other in states.Values) other.playing = false;
			if (s.speed >= 0 && s.time >= s.length) s.time = 0;
			if (s.speed < 0 && s.time <= 0) s.time = s.length;
			s.playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; }
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) { s.playing = false; s.time = 0; }
		}

		WrapMode Wrap(AnimationState s)
		{
			if (s.wrapMode != WrapMode.Default) return s.wrapMode;
			if (s.clip.wrapMode != WrapMode.Default) return s.clip.wrapMode;
			return wrapMode;
		}

		void Advance()
		{
			foreach (AnimationState s in states.Values.Where(st => st.playing).ToArray())
			{
				float from = s.time, to = s.time + Time.deltaTime * s.speed, len = s.length;
				FireEvents(s, from, to);
				WrapMode wrap = Wrap(s);
				if (to >= len || to <= 0)
				{
					if (wrap == WrapMode.Loop) to = len > 0 ? (to % len + len) % len : 0;
					else if (wrap == WrapMode.PingPong) { s.speed = -s.speed; to = Mathf.Clamp(to, 0, len); }
					else if (wrap == WrapMode.ClampForever) to = Mathf.Clamp(to, 0, len);
					else if ((s.speed > 0 && to >= len) || (s.speed < 0 && to <= 0)) { to = Mathf.Clamp(to, 0, len); s.playing = false; }
				}
				s.time = to;
			}
		}

		void FireEvents(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.events)
			{
				bool crossed = s.speed >= 0 ? (e.time >= from && e.time < to) || (from == 0 && e.time == 0) : (e.time <= from && e.time > to);
				if (crossed) gameObject.SendMessage(e.functionName, e.stringParameter);
			}
		}

		internal static void Step()
		{
			foreach (Animation a in Player.Live<Animation>()) a.Advance();
		}
	}
}
