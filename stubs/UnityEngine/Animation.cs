// Headless stand-in for Unity's legacy Animation: clips "play" for their length (scaled by speed), moving nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		/// <summary>Clip names and lengths in seconds, set by prefabs; the first clip is the default one.</summary>
		public string[] clipNames;
		public float[] clipLengths;
		public bool playAutomatically = true;

		[NonSerialized] List<AnimationState> states;
		[NonSerialized] bool awoken;

		List<AnimationState> States
		{
			get
			{
				if (states == null) {
					states = new List<AnimationState>();
					for (int i = 0; clipNames != null && i < clipNames.Length; i++) {
						float len = clipLengths != null && i < clipLengths.Length ? clipLengths[i] : 0f;
						states.Add(new AnimationState(new AnimationClip(clipNames[i], len)));
					}
				}
				return states;
			}
		}

		/// <summary>The default clip.</summary>
		public AnimationClip clip { get { return States.Count > 0 ? States[0].clip : null; } }

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States) if (s.name == name) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				Awaken();
				foreach (AnimationState s in States) if (s.playing) return true;
				return false;
			}
		}

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Stops the other clips; a clip already playing is not rewound.</summary>
		public bool Play(string name)
		{
			Awaken();
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState s in States) if (s != state) Halt(s);
			state.playing = true;
			return true;
		}

		public void Stop()
		{
			Awaken();
			foreach (AnimationState s in States) Halt(s);
		}

		public void Stop(string name)
		{
			Awaken();
			AnimationState state = this[name];
			if (state != null) Halt(state);
		}

		/// <summary>Stopping rewinds, as in Unity.</summary>
		static void Halt(AnimationState s)
		{
			s.playing = false;
			s.time = 0f;
		}

		/// <summary>playAutomatically starts the default clip the first time the component is used or ticked while its object is active.</summary>
		void Awaken()
		{
			if (awoken || !gameObject.activeInHierarchy) return;
			awoken = true;
			if (playAutomatically && enabled && clip != null) States[0].playing = true;
		}

		/// <summary>Advances playing clips; one ends at its length (or at 0 when played backwards).</summary>
		internal override void EngineTick(float dt)
		{
			Awaken();
			if (!enabled) return;
			foreach (AnimationState s in States) {
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if ((s.speed >= 0f && s.time >= s.length) || (s.speed < 0f && s.time <= 0f)) Halt(s);
			}
		}
	}
}
