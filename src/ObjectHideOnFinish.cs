/*
 * Deactivates the object once no AnimatedSprite, Animation or AudioSource on it is playing. The
 * first Update only sets started, which gives playback one frame to begin. hideOnStart deactivates
 * it right away in Start.
 */
using UnityEngine;

public class ObjectHideOnFinish : ObjBase
{
	public bool hideOnStart;
	
	private AnimatedSprite anime;
	
	private void Start()
	{
		anime = GetComponent<AnimatedSprite>();
		if (hideOnStart)
			gameObject.SetActive(false);
	}
	
	private bool started;
	private bool isPlaying()
	{
		if (anime != null && anime.isPlaying())
		{
			return true;
		}
		else if (animation != null && animation.isPlaying)
		{
			return true;
		}
		else if (audio != null && audio.isPlaying)
		{
			return true;
		}
			
		return false;
	}

	private void Update()
	{
		if (started && !isPlaying())
		{
			gameObject.SetActive(false);
		}
		else if (!started)
		{
			started = true;
		}
		else if (started && !isPlaying())
		{
			gameObject.SetActive(false);
		}
	}
}
