/*
 * Pulses the scale from its current size up to scaleTo times that size and back, number times
 * within scaleTime. It starts on a tap, on Start or on startMessage. Start adds up to randomTime
 * to scaleTime and sets the scale to scaleFrom.
 */
using UnityEngine;

// скалинг объекта до + loop

public class ObjectScale : TouchObject
{
	private bool onScale;
	private float startTime = -1f;

	private Vector3 startScale = Vector3.zero;

	public float scaleFrom = 1f;
	public float scaleTo = 1.5f;
	public float scaleTime = 1f;
	public float randomTime;
	public int number = 1;
	
	public string startMessage;
	public bool startOnAwake;
	public bool loop;
	

	/*
	 * start
	 * 
	 */
	
	void Start () {
		scaleTime += Random.Range(0f, randomTime);
		if (startOnAwake)
		{
			activateOnTap();
		}
		transform.localScale = scaleFrom * Vector3.one;
	}

	protected override void Update_This ()
	{
		if (onScale)
		{
			// onTapMessageOn stays off while scaling and comes back on when a non-looping pulse
			// ends.
			onTapMessageOn = false;
			float dtime = Time.time - startTime;
			if (dtime < scaleTime)
			{
				float c = Mathf.Cos(2f * Mathf.PI * dtime*number/scaleTime);
				// The factor runs from 1 to scaleTo and back: with scaleTo 1.5 and number 1,
				// halfway through c = cos(pi) = -1 gives 1 + 0.5*2*0.5 = 1.5.
				transform.localScale = startScale * (1f + 0.5f*(1f-c)*(scaleTo-1f));
			}
			else if (!loop)
			{
				transform.localScale = startScale;
				onScale = false;
				onTapMessageOn = true;
			}
			else
			{
				startTime = Time.time;
			}
		}
	}
	
	protected override void onTapAction ()
	{
		if (!onScale)
		{
			startScale = transform.localScale;
			startTime = Time.time;
			onScale = true;
		}
	}
	
	protected override void CatchMessage (string message)
	{
		if (message != null && message.Length > 0)
		{
			if (message == startMessage)
			{
				activateOnTap();
			}
		}
	}
}
