// Stand-in for the Unity engine: audio clips and sources. Nothing is heard: a source is playing for
// its clip's length, and the host may listen to what starts (AudioSource.played).
using System;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		float playingUntil = -1f, pausedLeft = -1f;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		/// <summary>Host-side: told of each clip that starts, with its source.</summary>
		public static Action<AudioSource, AudioClip> played;

		public bool isPlaying { get { return playingUntil >= 0f && (loop || Time.time < playingUntil); } }

		public void Play()
		{
			if (clip == null) return;
			playingUntil = Time.time + clip.length;
			played?.Invoke(this, clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot == null) return;
			playingUntil = Mathf.Max(playingUntil, Time.time + oneShot.length);
			played?.Invoke(this, oneShot);
		}

		public void Pause() { pausedLeft = isPlaying ? playingUntil - Time.time : -1f; Stop(); }
		public void UnPause() { if (pausedLeft >= 0f) playingUntil = Time.time + pausedLeft; pausedLeft = -1f; }
		public void Stop() { playingUntil = -1f; }

		void Awake() { if (playOnAwake) Play(); }

		internal static void Step()
		{
			foreach (AudioSource s in Player.Live<AudioSource>().Where(a => !a.loop && a.playingUntil >= 0 && Time.time >= a.playingUntil).ToArray())
				s.playingUntil = -1f;
		}
	}
}
