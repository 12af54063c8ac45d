using UnityEngine;

/// <summary>
/// Swings the object about z from the rotation it had when started: shakeNum swings of up to
/// angleMax degrees over shakeTime seconds, then it comes to rest at that rotation. ObjectShakerGroup
/// adds and configures it; it starts on messageToStart or, with startOnAwake, by itself.
/// </summary>
public class ObjectShaker : ObjBase
{
	public string messageToStart;
	public float angleMax = 45f;
	public float shakeTime = 1f;
	public float shakeNum = 1f;
	public float dir = 1f;
	public bool startOnAwake;
	public bool loop;
	public bool linear;
	public bool half;
	
	private bool isON;
	private float startTime;
	private Quaternion startRotation;
	
	void Start ()
	{
		if (startOnAwake)
		{
			activate();
		}
	}
	
	void Update ()
	{
		if (isON)
		{
			float dtime = Time.time - startTime;
			if (dtime >= shakeTime)
			{
				if (loop)
				{
					startTime = Time.time;
				}
				else
				{
					isON = false;
				}
				transform.localRotation = startRotation;
			}
			else
			{
				transform.localRotation = startRotation * Quaternion.AngleAxis(getAngle(dtime), new Vector3(0, 0, 1));
			}
		}
	}
	
	private float getAngle (float dtime)
	{
		float a = dir * angleMax * Mathf.Sin(shakeNum*2f*Mathf.PI*dtime/shakeTime);
		// linear keeps the amplitude; otherwise it fades to zero at shakeTime.
		if (!linear)
		{
			a *= (shakeTime-dtime)/shakeTime;
		}
		if (half)
		{
			// Swings to one side only.
			a = Mathf.Abs(a) * dir;
		}
		return a;
	}
	
	private void activate ()
	{
		// Ignored while running, so the rest rotation is never taken mid-swing.
		if (!isON)
		{
			isON = true;
			startTime = Time.time;
			startRotation = transform.localRotation;
		}
	}
	
	protected override void CatchMessage (string message)
	{
		if (message != null && message.Length > 0 && message == messageToStart)
		{
			activate();
		}
	}
}
