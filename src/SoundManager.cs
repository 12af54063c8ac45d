using UnityEngine;

/// <summary>
/// The one music player: an object under ROOT, so the music goes on across scene changes.
/// </summary>
public class SoundManager : MonoBehaviour {
	private static SoundManager manager = null;
	private bool muted = false;

	/// <summary>
	/// Created on first use, so the music buttons work before any scene started music.
	/// </summary>
	public static SoundManager MANAGER {
		get {
			init();
			return manager;
		}
	}

	public static void init() {
		if (manager == null) {
			ObjBase.initROOT();
			GameObject obj = new GameObject("SoundManager");
			obj.transform.parent = ObjBase.ROOT.transform;
			AudioSource source = obj.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.loop = true;
			manager = obj.AddComponent<SoundManager>();
		}
	}

	public void startSound(AudioClip clip) {
		audio.clip = clip;
		if (!muted) {
			audio.Play();
		}
	}

	public bool isMuted() {
		return muted;
	}

	public void Mute() {
		muted = true;
		audio.Stop();
	}

	public void Unmute() {
		muted = false;
		audio.Play();
	}
}
