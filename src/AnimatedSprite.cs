using UnityEngine;

/// <summary>
/// Frame animation: shows frames one after another on the renderer's material, fps a second, once.
/// </summary>
public class AnimatedSprite : MonoBehaviour
{
	public Texture[] frames;
	public float fps = 12f;
	public bool playOnAwake = true;
	
	private bool playing;
	private float startTime;
	
	void Start ()
	{
		if (playOnAwake)
		{
			Play();
		}
	}
	
	public void Play ()
	{
		playing = true;
		startTime = Time.time;
		setFrame(0);
	}
	
	public bool isPlaying ()
	{
		return playing;
	}
	
	void Update ()
	{
		if (playing)
		{
			int n = (frames != null) ? frames.Length : 0;
			int frame = Mathf.FloorToInt((Time.time - startTime) * fps);
			if (frame >= n)
			{
				playing = false;
				return;
			}
			setFrame(frame);
		}
	}
	
	private void setFrame (int frame)
	{
		if (frames != null && frame < frames.Length && renderer != null)
		{
			renderer.material.mainTexture = frames[frame];
		}
	}
}
