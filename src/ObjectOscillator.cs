/*
 * Shakes the object around the position it had when activated, by tap, by messageToStart or on
 * Start, with a sine offset of oscillNum cycles over actionTime. Without loop the swing shrinks
 * linearly to nothing, the start position is restored and messageOnFinish is sent. With loop the
 * full swing repeats.
 */
using UnityEngine;

// раскачивающийся объект

public class ObjectOscillator : TouchObject
{
	private bool isON;
	private float startTime;
	
	private Vector3 startPosition = Vector3.zero;
	
	public float maxDX = 20f;
	public float maxDY = 20f;
	public float actionTime = 1f;
	public float oscillNum = 3f;
	
	private float dirSignX = 1f;
	private float dirSignY = 1f;
	
	public string messageToStart;
	public string messageOnFinish;
	public float dir;
	public bool startOnAwake;
	public bool loop;
	public bool half;

	/*
	 * start
	 * 
	 */
	
	void Start () {
		if (startOnAwake)
		{
			activate();
		}
	}

	protected override void Update_This ()
	{
		if (isON)
		{
			float dtime = Time.time - startTime;
			if (dtime >= actionTime)
			{
				if (loop)
				{
					startTime = Time.time;
				}
				else
				{
					isON = false;
					if (messageOnFinish != null && messageOnFinish.Length > 0)
					{
						SendMessage(messageOnFinish);
					}
				}
				transform.localPosition = startPosition;
			}
			else
			{
				transform.localPosition = startPosition + getVector(dtime);
			}
		}
	}

	private Vector3 getVector (float dtime)
	{
		// Example: oscillNum 3, actionTime 1, maxDX 20 and dtime 1/12 give s = sin(pi/2) = 1 and x
		// = 20 * 11/12, about 18.3.
		float s = Mathf.Sin(oscillNum*2f*Mathf.PI*dtime/actionTime);
		float x = dirSignX * s * maxDX * (actionTime-dtime)/actionTime;
		float y = dirSignY * s * maxDY * (actionTime-dtime)/actionTime;
		
		if (loop)
		{
			x = dirSignX * maxDX * s    ;
			y = dirSignY * maxDY * s;
		}
		// half folds the offset onto the side given by the direction sign.
		if (half)
		{
			x = Mathf.Abs(x)*dirSignX;
			y = Mathf.Abs(y)*dirSignY;
		}
		
		return new Vector3 (x, y, 0f);
	}	

	private void activate ()
	{
		// A second activation while running is ignored, so the captured start position stays the
		// first one.
		if (!isON)
		{
			isON = true;
			if (dir == 0f)
			{
				// Rounding a value in 0..1 gives 0 or 1, so each axis sign becomes 1 or -1
				// independently.
				dirSignX = 1f - 2f*Mathf.Round(Random.Range(0f, 1f));
				dirSignY = 1f - 2f*Mathf.Round(Random.Range(0f, 1f));
			}
			else
			{
				dirSignX = dirSignY = dir;
			}
			startTime = Time.time;
			startPosition = transform.localPosition;
		}
	}

	protected override void CatchMessage(string message)
	{
		if (message != null && message.Length > 0)
		{
			if (message == messageToStart)
			{
				activate();
			}
		}
	}

	protected override void onTapAction ()
	{
		activate();
	}
}
