// Headless stand-in for Unity's AudioSource: silent; "plays" its clip for the clip's length.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float dopplerLevel = 1f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float maxDistance = 500f;

		[NonSerialized] bool awoken;
		[NonSerialized] bool playing;
		[NonSerialized] float time;

		public bool isPlaying { get { Awaken(); return playing; } }

		public void Play()
		{
			awoken = true;
			playing = clip != null;
			time = 0f;
		}

		public void Stop()
		{
			awoken = true;
			playing = false;
			time = 0f;
		}

		/// <summary>playOnAwake starts the clip the first time the source is used or ticked while its object is active.</summary>
		void Awaken()
		{
			if (awoken || !gameObject.activeInHierarchy) return;
			awoken = true;
			if (playOnAwake && enabled && clip != null) Play();
		}

		internal override void EngineTick(float dt)
		{
			Awaken();
			if (!playing || !enabled) return;
			if (clip == null) { Stop(); return; }
			time += dt;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else if (!loop) Stop();
		}
	}
}
