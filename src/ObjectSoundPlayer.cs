/*
 * Starts optional background music through SoundManager and loops its own clip on an AudioSource,
 * adding one if missing. Update then stops or restarts that clip to follow the mute flag.
 */
using UnityEngine;

public class ObjectSoundPlayer : ObjBase{
	public AudioClip sound;
	public AudioClip music;

	void Start () {
		SoundManager.init();
		if (music != null){
			SoundManager.MANAGER.startSound(music);
		}
		PlaySound(sound);
	}
	
	void PlaySound (AudioClip sound) {
		if (sound != null){
			if (audio == null){
				gameObject.AddComponent<AudioSource>();
			}
			audio.clip = sound;
			audio.loop = true;
			if (!mute){
				audio.Play();
			}
		}
	}
	void Update(){
		if (audio != null && sound != null){
			if (mute){
				if (audio.isPlaying){
					audio.Stop();
				}
			}else{
				if (!audio.isPlaying){
					audio.Play();
				}
			}
		}
	}
}
