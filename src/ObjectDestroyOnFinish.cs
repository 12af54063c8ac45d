/*
 * Deletes its object once its AnimatedSprite, legacy animation and audio source, whichever exist,
 * have all stopped.
 */
using UnityEngine;

public class ObjectDestroyOnFinish : ObjBase
{
	private bool started = false;
	private AnimatedSprite anime;
	
	//================================================
	
	// Use this for initialization
	void Start ()
	{
		anime = GetComponent<AnimatedSprite>();
	}

	//------------------------------------------------
	
	bool isPlaying()
	{
		if(anime!=null && anime.isPlaying()) {
			return true;
		}
		if(animation!=null && animation.isPlaying) {
			return true;
		}
		if(audio!=null && audio.isPlaying) {
			return true;
		}
		return false;
	}
	
	//================================================
	
	// Update is called once per frame
	void Update ()
	{
		// The first Update only sets started, so the stop check begins on the second frame.
		if(started && !isPlaying()) {
			Delete();
		}
		else if(!started) {
			started = true;
		}
		else if(started && !isPlaying()) {
			Delete();
		}
	}
}
