/*
 * Lets a touch drag the object by the finger's frame-to-frame movement, clamped to moveRange
 * around its start position. It can also drive an ObjectAnimator with the drag speed. With
 * backOnrelease set, releasing either tweens the object back to its start position and scale or
 * settles it there at once, sending onReleaseMessage and onBackMessage. resetStartPos and
 * resetStartScale move the return point and the clamp origin.
 */
using UnityEngine;
using System;

public class ObjectDragSimple : TouchObject
{
	public Rect moveRange;
	public bool zeroZOnMove = true;
	public bool animateOnMove = false;
	public bool backOnrelease = false;
	public string onBackMessage;
	public string onReleaseMessage;
	public Action onReleaseToDo;
	
	private bool touched = false;
	private Vector3 startPos = Vector3.zero;
	private Vector3 startScale = Vector3.one;
	private Vector2 lastTouch = NULL_VECTOR2;
	private ObjectAnimator animator;
	private float speed;
	
	//===========================
	
	// Use this for initialization
	void Start ()
	{
		startPos = transform.position;
		startScale = transform.localScale;
		if(animateOnMove) {
			animator = gameObject.GetComponent<ObjectAnimator>();
		}
	}

	//--------------------------
	
	protected override void Update_This ()
	{
		// On release, snaps back only if dragged more than 10 units in XY; otherwise it settles
		// exactly at the start. Both happen once, on the frame the touch ends.
		if(!isTouchID(GetInstanceID())) {
			speed = 0;
			if(backOnrelease && touched) {
				if(((Vector2)transform.position - (Vector2)startPos).magnitude>10) {
					goBack();
				}
				else {
					goComplete();
				}
			}
			touched = false;
		}
		
		if(touched) {
			// Moving by the touch delta rather than to the touch point keeps the offset where the
			// object was grabbed.
			Vector2 dv = getTouchPoint() - lastTouch;
			Vector3 newPos = transform.position + (Vector3)dv;
			// moveRange is relative to startPos: startPos.x 100 with xMin -50 and xMax 50 keeps x
			// in [50, 150].
			newPos.x = Mathf.Min(startPos.x+moveRange.xMax, Mathf.Max(startPos.x+moveRange.xMin, newPos.x));
			newPos.y = Mathf.Min(startPos.y+moveRange.yMax, Mathf.Max(startPos.y+moveRange.yMin, newPos.y));
			if(zeroZOnMove) {
				newPos.z = 0;
			}
			transform.position = newPos;
			// Units per second; the animator gets a hundredth, so 5 units in a 0.02 s frame gives
			// 250 and an animator speed of 2.5.
			speed = dv.magnitude/Time.deltaTime;
			animPlay(animator, speed/100);
			lastTouch = getTouchPoint();
		}
	}
	
	//--------------------------
	
	protected override void onTouchAction()
	{
		// Records the touch point only at the start of a drag, so later touch events do not reset
		// the delta.
		if(!touched) {
			lastTouch = getTouchPoint();
			touched = true;
			Debug.Log("~~~~~~ "+name+" touched");
		}
	}
	
	protected void animPlay(ObjectAnimator anim, float speed)
	{
		if(anim!=null) {
			anim.setSpeed(speed);
			anim.startPlay();
		}
	}
	
	//-------------------------
	
	public float getSpeed()
	{
		float sp = 0; 
		if(touched) {
			Vector2 dv = getTouchPoint() - lastTouch;
			sp = dv.magnitude/Time.deltaTime;
		}
		return sp;
	}
	
	public void goBack()
	{
		Vector3 pos = transform.position;
		pos.z = startPos.z;
		transform.position = pos;
		
		// The collider is off during the tween so the object cannot be grabbed while it returns;
		// goComplete turns it back on.
		collider.enabled = false;
		freeze();
		Vector2 dv = pos - startPos;
		// Returns at 500 units per second in XY, e.g. 250 units away takes 0.5 s; scaling ends at
		// 90 percent of that time.
		float backTime = dv.magnitude/500;
		// iTween calls goComplete by name on this object when the move ends.
		iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "time", backTime,
			"oncompletetarget", gameObject, "oncomplete", "goComplete"));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", startScale, "time", backTime*0.9f));
		// The release notification goes out when the return starts, not when it finishes.
		SendMessage(onReleaseMessage);
		if(onReleaseToDo!=null) {
			onReleaseToDo();
		}
	}
	
	void goComplete()
	{
		unfreeze();
		
		collider.enabled = true;
		
		touched = false;
		// Sets the exact start position and scale, whatever the tween or drag left behind.
		transform.position = startPos;
		transform.localScale = startScale;
		SendMessage(onBackMessage);
	}
	
	public Vector3 getStartPos()
	{
		return startPos;
	}
	
	public void resetStartPos(Vector3 pos)
	{
		startPos = pos;
	}

	public void resetStartPos()
	{
		resetStartPos(transform.position);
	}
	
	public void resetStartScale(Vector3 scale)
	{
		startScale = scale;
	}
	
	public void resetStartScale()
	{
		startScale = transform.localScale;
	}
}
