/*
 * Moves an object in screen-centred 2D coordinates each frame by its set velocity plus a force
 * plus a downward term that grows with time, so pieces arc and fall. While not asleep, the force
 * follows device tilt, or points straight down without an accelerometer. After a touch it pulls
 * toward the finger or mouse instead, capped at forceLimit. The object is deleted after lifeTime,
 * after leaving the screen by more than 100 units when killOutside is set, or after Kill.
 * Collisions are forwarded to onCollideMessage and onCollideAction.
 */
using System;
using UnityEngine;

public class ObjectFallSimple : TouchObject 
{
	public bool dragOn = true;
	public float dragRate = 40f;
	public float accelerationRate = 200f;
	public ObjectExplosion.SpinType spin = ObjectExplosion.SpinType.ROTATE;
	public string onCollideMessage;
	public Action<Collider> onCollideAction;
	public bool sleepOnStart;
	public bool killOutside;
	/// <summary>
	/// A value of 0 or less means the object never expires by time.
	/// </summary>
	public float lifeTime = -1f;
	
	private float forceLimit = 50f;
	private Vector2 tapLast = Vector2.zero;
	private bool isDrag;
	private bool sleep;
	private Vector3 startPos = Vector3.zero;
	private Vector3 thisForce = Vector3.zero;
	private Vector3 thisSpeed = Vector3.zero;
	private float startTime;
	private Quaternion startRotation;
	private float thisSpin; 
	private bool toKill;
	
	private void Start()
	{
		startPos = transform.position;
		startRotation = transform.rotation;
		startTime = Time.time;
		tapLast = (Vector2)gameObject.transform.position;
		if (sleepOnStart) sleep = true;
	}

	protected override void Update_This()
	{
		if (!frozen && !toKill)
		{
			// A drag is cancelled when the touch point jumps more than 40 units in one frame.
			int canselTap = 40;
			Vector2 tap = getTouchPointThis();
			Vector2 e = tap-tapLast;
			if (isDrag && e.magnitude > canselTap) isDrag = false;

			if (!sleep) dragThis();
			tapLast = tap;
			move ();
			
			checkOutside();
			checkLifeTime();
		}
		if (toKill) delete();
	}
	
	private void move()
	{
		Vector3 currentPos = transform.position;
		// Downward speed grows by 300 units/s each second: after 0.5 s the object sinks an extra
		// 150 units/s on top of its velocity.
		float speedFall = (Time.time-startTime)*300;
		
		transform.position = new Vector3(currentPos.x + (thisForce.x + thisSpeed.x)*Time.deltaTime,
		                                 currentPos.y + (thisForce.y + thisSpeed.y - speedFall)*Time.deltaTime, currentPos.z);

		if (spin == ObjectExplosion.SpinType.ROTATE)
			transform.RotateAroundLocal(new Vector3(0f, 0f, 1f), thisSpin*Time.deltaTime);
		
		if (spin == ObjectExplosion.SpinType.FOLLOW)
		{
			Vector3 nextPos = transform.position;
			// FOLLOW turns the local x axis toward this frame's direction of motion.
			float currentAngle = Mathf.Atan2(nextPos.y - currentPos.y, nextPos.x - currentPos.x);
			transform.localRotation = Quaternion.AngleAxis(currentAngle*180f/Mathf.PI, new Vector3(0f, 0f, 1f));
		}
	}
		
	protected void dragThis()
	{
		Vector3 force = Vector3.zero;
		if (isDrag)
			force = getDragForce();
		else
			force = getFallForce();
		
		// addForce replaces the stored force, so a zero or skipped force leaves the previous one
		// acting.
		if (accelerationRate > 0 && force.magnitude > 0)
		{
			addForce(correctForce(force));
		}
	}
	
	protected override void onTouchAction()
	{
		isDrag = true;
		sleep = false;
	}	
	
	private Vector2 getTouchPointThis()
	{
		Vector2 result = Vector2.zero;
		if (Input.touchCount > 0)
		{
			result = Input.GetTouch(0).position;
		}
		else if (Input.GetMouseButton(0))
		{
			result = Input.mousePosition;
		}
		
		// Gives the point relative to the screen centre. With no touch and no button held it
		// returns the bottom-left corner, (-width/2, -height/2).
		return new Vector2(result.x - Screen.width / 2, result.y - Screen.height / 2);
	}
	
	private Vector3 getDragForce()
	{
		Vector2 objPos = (Vector2)(gameObject.transform.position);
		Vector2 tapPos = Vector2.zero;
		// The mouse pulls at one eighth of the touch rate. Touch follows the most recent finger.
		float rt = dragRate/8;
		int fingers = Input.touchCount;
		if (fingers > 0)
		{
			rt = dragRate;
			tapPos = Input.GetTouch(fingers-1).position;
		}
		else
		{
			tapPos = Input.mousePosition;
		}
		tapPos = new Vector2(tapPos.x - Screen.width / 2, tapPos.y - Screen.height / 2);
		Vector2 d = tapPos - objPos;
		Vector3 f = new Vector3(d.x * rt, d.y * rt, transform.localPosition.z);

		return f;
	}
	
	private Vector3 correctForce(Vector3 force)
	{
		if (force.magnitude > forceLimit)
		{
			force.Normalize();
			// A force of magnitude 100 becomes 50 in the same direction.
			force *= forceLimit;
		}
		
		return force;
	}
	
	private Vector3 getFallForce()
	{
		Vector3 fallForce = Vector3.zero;
		Vector2 accelerationVector = Input.acceleration;
		if (accelerationVector.magnitude > 0f)
		{
			// Tilt sets only the direction; the magnitude is always accelerationRate. Only the x
			// and y of Input.acceleration are used.
			fallForce = accelerationVector.normalized * accelerationRate;
			fallForce.z = transform.localPosition.z;
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			{
				Vector2 fallVector = (Vector2) fallForce;
				// In LandscapeLeft the tilt is turned a quarter turn, (x,y) to (-y,x), to match
				// the screen axes.
				fallForce.x = -fallVector.y;
				fallForce.y = fallVector.x;
			}
		}
		else
		{
			fallForce = new Vector3(0f, -1f, 0f)*accelerationRate;
		}

		return fallForce;
	}
	
	private void checkOutside()
	{
		if (killOutside)
		{
		Vector3 currentPos = transform.position;
		float maxX = Screen.width/2 + 100;
		float maxY = Screen.height/2 + 100;
		if (currentPos.x > maxX || currentPos.x < -maxX) delete();
		if (currentPos.y > maxY || currentPos.y < -maxY) delete();
		}
	}
	
	private void checkLifeTime()
	{
		float t = Time.time - startTime;
		if (lifeTime > 0f && t > lifeTime) delete();
	}

	
	private void addForce(Vector3 force)
	{
		thisForce = force;
	}
	
	public void addTorque(float spin)
	{
		thisSpin = spin;
	}
	
	public void addVelocity(Vector3 speed)
	{
		thisSpeed = speed;
	}

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log("---- onCollisionEnter: " + collision.collider.name);
		if (onCollideMessage != null && onCollideMessage.Length > 0)
			SendMessage(onCollideMessage);
		
		if (onCollideAction != null) onCollideAction(collision.collider);
	}
	
	public void Kill()
	{
		// Depends on a Rigidbody on this object, which ObjectExplosion pieces only get with
		// collidablePieces. The deletion happens on the next Update_This.
		Debug.Log("------ KILL: " + name);
		rigidbody.Sleep();
		rigidbody.collider.enabled = false;
		toKill = true;
	}

	public void reset()
	{
		// Also restarts the fall term and the lifetime clock, but keeps the current velocity,
		// force and spin.
		transform.position = startPos;
		transform.rotation = startRotation;
		startTime = Time.time;
	}
}
