/*
 * Rotates the object about z by rotationNumber*dir over rotationTime with iTween. The rotation
 * starts on Awake, on a tap or on messageToStart; linear and loop choose the easing, and loop
 * makes iTween repeat.
 */
using UnityEngine;

public class ObjectRotate : TouchObject
{
	
	public bool startOnAwake;
	public string messageToStart;
	public bool loop;
	public bool linear;
	public float rotationTime = 1f;
	public float rotationNumber = 1f;
	public int dir = 1;
	
	private float startTime = -1f;

	
	/*
	 * start
	 * 
	 */
	
	void Awake () {
		if (startOnAwake)
		{
			activate();
		}
	}

	void activate()
	{
		// A new rotation starts only if none has run yet or the last one's rotationTime has
		// passed, so taps during a turn are ignored.
		if (startTime < 0f || Time.time > startTime + rotationTime)
		{
			startTime = Time.time;

			string looptype = "none";
			string easetype = "easeInOutSine";
			if (linear)
			{
				easetype = "linear";
			}
			if (loop)
			{
				looptype = "loop";
				// Looping forces linear easing so the speed stays even across repeats.
				easetype = "linear";
			}
			
			iTween.RotateBy(gameObject, Hash("amount", new Vector3(0f, 0f, rotationNumber*dir), "time", rotationTime, 
			                                 "looptype", looptype, "easetype", easetype)
			                );
		}
	}
	
	protected override void CatchMessage (string message)
	{
		if (message != null && message.Length > 0)
		{
			if (message == messageToStart)
			{
				activateOnTap();
			}
		}
	}
	
	protected override void onTapAction ()
	{
		activate();
	}
}
