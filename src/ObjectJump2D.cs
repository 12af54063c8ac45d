/*
 * On a tap or messageToStart, plays a jump. The position goes out along jumpVector and back, and
 * the scale goes toward scaleTo and back, over jumpTime. Both then snap to their start values.
 * Taps during a jump are ignored, and onTapMessageOn is set again when it ends.
 */
using UnityEngine;

public class ObjectJump2D : TouchObject 
{
	public string messageToStart;
	
	public Vector3 jumpVector = Vector2.one*100;
	public float scaleTo = 1f;
	public float jumpTime = 1f;
	
	private Vector3 startPos = Vector3.zero;
	private Vector3 startScale = Vector3.one;
	private float vx;
	private float vy;
	private Vector3 vs = Vector3.zero;
	private float startTime = -1f;
	private bool onJump;
	
	private float wx;
	private float wy;
	private Vector3 ws = Vector3.zero;
	
	protected override void Update_This()
	{
		if (onJump)
		{
			float t = Time.time - startTime;
			if (t < jumpTime)
			{
				float dx = vx*t - wx*t*t/2;
				float dy = vy*t - wy*t*t/2;
				
				Vector3 ds = vs*t - ws*t*t/2;
				
				transform.position = new Vector3(startPos.x + dx, startPos.y + dy, startPos.z);
				transform.localScale = startScale + ds;
				}
			else
			{
				transform.position = startPos;
				transform.localScale = startScale;
				onJump = false;
				onTapMessageOn = true;
			}
		}
	}
	
	protected override void onTapAction()
	{
		if (!onJump)
		{
			startScale = transform.localScale;
			startPos = transform.position;
			startTime = Time.time;
			onJump = true;
			
			// Half time t and deceleration w = 2d/t² give start speed v = 2d/t, so the offset
			// peaks at d at t and returns to 0 at jumpTime. Example: x 100, jumpTime 1 gives t
			// 0.5, w 800, v 400; at 0.5 s, 200 − 100 = 100.
			float t = 0.5f*jumpTime;
			wx = 2*jumpVector.x/Mathf.Pow(t, 2);
			vx = jumpVector.x/t + wx*t/2;
			wy = 2*jumpVector.y/Mathf.Pow(t, 2);
			vy = jumpVector.y/t + wy*t/2;
			
			Vector3 ds = scaleTo*Vector3.one - startScale;
			ws = 2*ds/Mathf.Pow(t, 2);
			// Uses the same curve for scale, so the scale change peaks at scaleTo minus the start
			// scale at half time.
			vs = 2*ds/t;
		}
	}
	
	protected override void CatchMessage(string message)
	{
		if (message != null && message.Length > 0 && message == messageToStart)
			onTapAction();
	}
}
