/*
 * Moves all children round an ellipse fitted to their starting local positions, one turn every
 * rotationTime seconds. The sign of dir sets the direction. init finds the bounding-box centre
 * (x0,y0) and half-sizes a and b. It also gives each child a start angle and a rate that scales
 * its orbit against the ellipse. Update recomputes every position from elapsed time.
 */
using UnityEngine;

public class ObjectHorovod : TouchObject
{
	public float rotationTime = 1f;
	public int dir = 1;
	
	private float a = 1f;
	private float b = 1f;
	private float x0 = 0f;
	private float y0 = 0f;
	private float startTime;
	private float[] angle;
	private float[] rate;
	
	private void Start()
	{
		// Only the sign matters; dir 0 becomes -1.
		if (dir > 0) dir = 1;
		else dir = -1;
		
		init();
		startTime = Time.time;
	}
	
	private void init()
	{
		float maxX = 0;
		float minX = 0;
		float maxY = 0;
		float minY = 0;
		for (int i=0; i < transform.GetChildCount(); i++)
		{
			Vector3 v3 = transform.GetChild(i).transform.localPosition;
			if (i == 0)
			{
				maxX = minX = v3.x;
				maxY = minY = v3.y;
			}
			else
			{
				maxX = Mathf.Max(maxX, v3.x);
				minX = Mathf.Min(minX, v3.x);
				
				maxY = Mathf.Max(maxY, v3.y);
				minY = Mathf.Min(minY, v3.y);
			}
		}
		x0 = (maxX + minX)/2;
		y0 = (maxY + minY)/2;
		
		// With no spread on an axis, a or b is 0; a child with a zero ellipse radius sits on the
		// centre and gets rate 0.
		a = Mathf.Abs(maxX - minX)/2;
		b = Mathf.Abs(maxY - minY)/2;
		
		angle = new float[transform.GetChildCount()];
		rate = new float[transform.GetChildCount()];
		for (int i=0; i < transform.GetChildCount(); i++)
		{
			Vector3 v3 = transform.GetChild(i).transform.localPosition;
			angle[i] = Mathf.Atan2(v3.y - y0, v3.x - x0);
			
			float ellipseRadius = Mathf.Sqrt(Mathf.Pow(a*Mathf.Cos(angle[i]), 2)+Mathf.Pow(b*Mathf.Sin(angle[i]), 2));
			float childRadius = Mathf.Sqrt(Mathf.Pow(v3.x - x0, 2)+Mathf.Pow(v3.y - y0, 2));
			// Child at (2,0) with centre 0 and a=4: ellipseRadius 4, childRadius 2, rate √0.5 ≈
			// 0.71. At angle 0 it is then placed at x ≈ 2.83.
			rate[i] = ellipseRadius > 0 ? Mathf.Sqrt(childRadius/ellipseRadius) : 0;
		}
	}
	
	private void Update()
	{
		float t = Time.time - startTime;
		
		// Restarting the clock each period keeps t within 0 to rotationTime.
		if (t >= rotationTime)
		{
			startTime = Time.time;
			t = 0;
		}
		
		// Expects the child count to match the arrays built once in init.
		for (int i=0; i < transform.GetChildCount(); i++)
		{
			Transform child = transform.GetChild(i);
			Vector3 v3 = child.localPosition;
			float angleRotation = angle[i] + dir*Mathf.PI*2*t/rotationTime;

			v3.x = x0 + rate[i]*a*Mathf.Cos(angleRotation);
			v3.y = y0 + rate[i]*b*Mathf.Sin(angleRotation);
			
			child.localPosition = v3;
		}
	}
}
