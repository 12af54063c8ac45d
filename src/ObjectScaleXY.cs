/*
 * On a tap, on Start or on startMessage, scales x toward scaleX times and y toward scaleY times
 * the starting scale and back, number times within scaleTime. Without loop the start scale is
 * restored at the end. half makes each pulse go only outward, so a non-looping run stays at its
 * last scale instead.
 */
using UnityEngine;

public class ObjectScaleXY : TouchObject
{
	private bool onScale;
	private float startTime = -1f;

	private Vector3 startScale = Vector3.zero;

	public float scaleX = 1.5f;
	public float scaleY = 1.5f;
	public float scaleTime = 1f;
	public int number = 1;
	
	public string startMessage;
	public bool startFromAwake;
	public bool loop;
	public bool half;


	/*
	 * start
	 * 
	 */
	
	void Start () {
		if (startFromAwake)
		{
			activateOnTap();
		}
	}

	protected override void Update_This ()
	{
		if (onScale)
		{
			onTapMessageOn = false;
			float dtime = Time.time - startTime;
			if (dtime < scaleTime)
			{
				float w = 2f;
				// w 2 gives a full cosine cycle per pulse, out and back; w 1 gives half a cycle,
				// from factor 1 to the full target.
				if (half)
				{
					w = 1f;
				}
				float c = Mathf.Cos(w * Mathf.PI * dtime*number/scaleTime);
				Vector3 scl = Vector3.zero;
				// Example: scaleX 1.5, w 2 and number 1 give c = -1 halfway through, so x is 1.5
				// times its start.
				scl.x = startScale.x * (1f + 0.5f*(1f-c)*(scaleX-1f));
				scl.y = startScale.y * (1f + 0.5f*(1f-c)*(scaleY-1f));
				transform.localScale = scl;
			}
			else if (!loop)
			{
				if (!half)
				{
					transform.localScale = startScale;
				}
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
