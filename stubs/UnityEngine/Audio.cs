// Stand-in for the Unity engine: audio clips and sources. Nothing is heard; a playing clip "plays" for its
// length in frame time (unscaled), or until stopped when it loops.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
		public int samples { get { return (int)(length * frequency); } }
		public int frequency { get; internal set; } = 44100;
		public int channels { get; internal set; } = 2;

		internal AudioClip() { }

		/// <summary>A blank clip one second long (sounds are not written).</summary>
		internal static AudioClip Blank(string name) { return new AudioClip { objectName = name, length = 1f }; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { objectName = name, length = (float)lengthSamples / Math.Max(1, frequency), channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		double startTime, pausedAt;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }

		double Now { get { return Time.unscaledTimeAsDouble; } }

		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (loop && clip != null && clip.length > 0f) return true;
				if (clip == null || Now - startTime >= clip.length) { playing = false; return false; }
				return true;
			}
		}

		/// <summary>Seconds into the clip.</summary>
		public float time
		{
			get
			{
				if (!playing || clip == null || clip.length <= 0f) return 0f;
				double t = (paused ? pausedAt : Now) - startTime;
				// pitch is ignored: the clip advances one second per second of unscaled frame
				// time, whereas Unity's pitch speeds or slows playback.
				return (float)(loop ? t % clip.length : Math.Min(t, clip.length));
			}
			set { startTime = (paused ? pausedAt : Now) - value; }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			paused = false;
			startTime = Now;
		}

		/// <summary>
		/// The delay is ignored and playback starts at once, unlike Unity, which first waits delay
		/// samples at 44.1 kHz.
		/// </summary>
		public void Play(ulong delay) { Play(); }

		public void PlayDelayed(float delay) { Play(); startTime += delay; }

		public void PlayOneShot(AudioClip clip) { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public void Stop() { playing = false; paused = false; }

		public void Pause()
		{
			if (!playing || paused) return;
			paused = true;
			pausedAt = Now;
		}

		public void UnPause()
		{
			if (!paused) return;
			paused = false;
			startTime += Now - pausedAt;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}
