/*
 * Scales the object linearly between scaleMin and scaleMax on x and y; dir is +1 to grow, -1 to
 * shrink and 0 to idle. A tap heads for the farther end, while messageScaleUp and messageScaleDown
 * force a direction. At an end the object stops, reverses (loop) or snaps to scaleMin (loop with
 * oneWay).
 */
using UnityEngine;

public class ObjectScaleUpDown : TouchObject {


	public Vector2 scaleMin = Vector2.zero;
	public Vector2 scaleMax = Vector2.one;
	public float scaleTime = 1f;
	public bool startFromMin;
	public string messageScaleUp;
	public string messageScaleDown;
	public bool startFromAwake;
	public bool loop;
	public bool oneWay;
	
	private int dir;
	
	void Awake ()
	{
		if (startFromMin)
		{
			transform.localScale = scaleMin;
		}
		if (startFromAwake)
		{
			onTapAction();
		}
	}

	protected override void Update_This ()
	{
		if (dir != 0)
		{
			// The step is sized so a full sweep takes scaleTime: min (0,0), max (1,1), scaleTime 1
			// and deltaTime 0.02 move each axis by 0.02.
			Vector2 ds = dir * (scaleMax - scaleMin) * Time.deltaTime / scaleTime;
			Vector3 scl = transform.localScale;
			scl.x = Mathf.Min(Mathf.Max(scaleMin.x, scl.x + ds.x), scaleMax.x);
			scl.y = Mathf.Min(Mathf.Max(scaleMin.y, scl.y + ds.y), scaleMax.y);
			transform.localScale = scl;
			
			// The exact comparison works because the clamp above lands exactly on the limit.
			if ((scaleMax-(Vector2)scl).magnitude == 0f || ((Vector2)scl-scaleMin).magnitude == 0f)
			{
				if (loop)
				{
					if (!oneWay)
					{
						dir = -dir;
					}
					else
					{
						transform.localScale = new Vector3(scaleMin.x, scaleMin.y, transform.localScale.z);
					}
				}
				else
				{
					dir = 0;
				}
			}
		}
	}

	protected override void onTapAction ()
	{
		Vector2 scl = (Vector2)transform.localScale;
		
		// Example: at scale (0.3,0.3) the distance to max is about 0.99 and to min about 0.42, so
		// dir becomes 1.
		if ((scaleMax-scl).magnitude > (scl-scaleMin).magnitude)
		{
			dir = 1;
		}
		else
		{
			dir = -1;
		}
	}
	
	protected override void CatchMessage (string message)
	{
		if (message != null && message.Length > 0)
		{
			if (message == messageScaleUp)
			{
				dir = 1;
			}
			if (message == messageScaleDown)
			{
				dir = -1;
			}
		}
	}
}
