/*
 * Works like a slingshot. Touching and pulling the object draws a trail of five faded copies along
 * the pull, and releasing throws it the opposite way with an impulse that grows with the pull up
 * to dragMax. touched and drag are set while pulling, and drop is set once it is thrown. Hitting
 * the object named targetName sends onCollideMessage and deletes it on the next update. Falling
 * half a screen below the view, or slowing nearly to rest, clears the flags so it can be thrown
 * again; a fall also moves it back to its start and sends onOutMessage.
 */
using UnityEngine;

public class ObjectDrop : TouchObject
{
	public string targetName;
	public string onCollideMessage;
	public string onOutMessage;
	public float mass = 0.1f;
	public float forceMax = 500;
	public float dragMax = 200;
	public bool useGravity = true;
	
	private Vector3 startPos = Vector3.zero;
	private Vector3 targetPos = Vector3.zero;
	private Vector2 firstTouchPos = Vector2.zero;
	
	private bool touched = false;
	private bool drag = false;
	private bool drop = false;
	
	private GameObject[] shades;
	private Vector3 boxSize = Vector3.one;
	private bool toKill = false;
	
	private Vector3 lastPos = Vector3.zero;
	
	void Start ()
	{
		// startPos is where a throw that leaves the screen resets to; targetPos falls back to it
		// when no target is found, and throws take its z.
		lastPos = startPos = transform.position;
		GameObject target = GameObject.Find(targetName);
		if(target!=null) {
			targetPos = target.transform.position;
		}
		else {
			targetPos = startPos;
		}
		if(collider==null) {
			BoxCollider bc = gameObject.AddComponent<BoxCollider>();
			// A freshly added box is deepened by one unit in z.
			bc.size += Vector3.forward;
		}
		BoxCollider bc0 = gameObject.GetComponent<BoxCollider>();
		// boxSize records the collider extent, with a sphere counted by its radius; Throw writes
		// it to the BoxCollider.
		if(bc0!=null) {
			boxSize = bc0.size;
		}
		else {
			SphereCollider sc0 = gameObject.GetComponent<SphereCollider>();
			if(sc0!=null) {
				boxSize = Vector3.one*sc0.radius;
			}
		}
		
		initRigidBody();
	}
	
	//--------------------------------------------------------
	
	void setAlpha(GameObject obj, float a)
	{
		iTween.FadeUpdate(obj, a, 0.1f);
	}
	
	GameObject getProto(GameObject obj)
	{
		// Shades are copies with the collider and every TouchObject component disabled, so they
		// neither collide nor react to touch.
		GameObject e = Instantiate(obj, obj.transform.position, obj.transform.rotation) as GameObject;
		if(e.collider!=null) {
			e.collider.enabled = false;
		}
		TouchObject[] to = e.GetComponents<TouchObject>();
		if(to!=null) {
			for(int k=0; k<to.Length; k++) {
				to[k].enabled = false;
			}
		}
		return e;
	}
	
	void makeUpShades()
	{
		shades = new GameObject[5];
		GameObject proto = getProto(gameObject);
		for(int k=0; k<shades.Length; k++) {
			GameObject s = proto;
			// The first shade reuses the prototype itself; the others are copies of it.
			if(k>0) {
				s = Instantiate(proto) as GameObject;
			}
			s.transform.position = transform.position;
			s.transform.rotation = transform.rotation;
			// Shades shrink and fade along the trail: with 5 shades, k 0 gets scale 0.81 of this
			// object's and alpha 0.84, and k 4 gets 0.45 and 0.2.
			s.transform.localScale = 0.9f*transform.localScale*(1-0.5f*(k+1)/shades.Length);
			s.transform.parent = transform;
			setAlpha(s, 1-0.8f*(k+1)/shades.Length);
			shades[k] = s;
		}
	}
	
	void clearShades()
	{
		// Requires shades to exist; the caller checks for null first.
		for(int k=0; k<shades.Length; k++) {
			Delete(shades[k]);
		}
		shades = null;
	}
	
	void updateShades(Vector3 dv)
	{
		if(shades==null) {
			makeUpShades();
		}
		// Caps the pull at dragMax; dv must be non-zero, which the caller ensures by requiring
		// more than a tenth of dragMax.
		dv = dv*Mathf.Min(dv.magnitude, dragMax)/dv.magnitude;
		float l = dv.magnitude/shades.Length;
		for(int k=0; k<shades.Length; k++) {
			// Spaces shades evenly along the capped pull: dragMax 200 and a 300-unit pull give
			// shades at 40, 80, 120, 160 and 200 units out, each pushed 0.5 further in z per step.
			Vector3 v = transform.position + (k+1)*dv*Mathf.Abs(l/dv.magnitude);
			v.z = transform.position.z;
			shades[k].transform.position = v + Vector3.forward*0.5f*(k+1);
		}
	}
	
	void initRigidBody()
	{
		// These settings apply only to a Rigidbody this method adds; an existing one keeps its
		// own.
		if(rigidbody==null) {
			gameObject.AddComponent<Rigidbody>();
			rigidbody.mass = mass;
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			rigidbody.drag = 0.5f;
			rigidbody.angularDrag = 0;
			rigidbody.useGravity = useGravity;
			rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		}
	}
	
	void Throw(Vector3 dv)
	{
		Debug.Log("------- THROW!!! "+transform.position);
		Vector3 v = transform.position;
		v.z = targetPos.z;
		transform.position = v;
		BoxCollider bc = GetComponent<BoxCollider>();
		if(bc!=null) {
			bc.size = boxSize;
		}
		// Gives an impulse of forceMax at a full pull, e.g. dragMax 200, forceMax 500 and a
		// 100-unit pull give 250.
		dv = dv*Mathf.Min(dragMax, dv.magnitude)/dv.magnitude;
		v = forceMax*dv/dragMax;
		if(v.magnitude>0) {
			rigidbody.WakeUp();
			rigidbody.useGravity = useGravity;
			rigidbody.AddForce(v, ForceMode.Impulse);
			// Spin about the back axis is 100 times the impulse size.
			rigidbody.AddTorque(Vector3.back*v.magnitude*100);
		}
	}
	
	//--------------------------------------------------------
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("---- COLLIDE! "+collision.collider.name);
		if(rigidbody!=null) {
			rigidbody.WakeUp();
		}
		// The target is matched by collider name; deletion waits for the next Update_This.
		if(collision.collider.name==targetName) {
			SendMessage(onCollideMessage);
			toKill = true;
		}
	}
	
	
	void updateRigidMove()
	{
		if(rigidbody!=null) {
			float vel = rigidbody.velocity.magnitude;
			// Speeds between 0 and 10 count as stopped: the body is put to sleep and the flags are
			// cleared so it can be pulled again. A speed of exactly 0 is left alone.
			if(vel>0 && vel<10) {
				rigidbody.Sleep();
				rigidbody.velocity = Vector3.zero;
				touched = false;
				drag = false;
				drop = false;
				Debug.Log("~~~~ "+name+" STOPED!");
			}
		}
	}
	
	void updateAnimation()
	{
		ObjectAnimator ObjAnim = GetComponent<ObjectAnimator>();
		if(ObjAnim!=null)
		{
			Vector2 v = (Vector2)transform.position - (Vector2)lastPos;
			// Animator speed is 0.05 per unit per second, capped at 3, e.g. 40 units per second
			// gives 2.
			float speed = Mathf.Min(3, 0.05f*v.magnitude/Time.deltaTime);
			ObjAnim.setSpeed(speed);
			lastPos = transform.position;
			// Moving more than 1 unit sideways in a frame faces the object that way; this sets the
			// scale to plus or minus one and replaces any other scale.
			if(v.x>1) {
				transform.localScale = new Vector3(1,1,1);
			}
			if(v.x<-1) {
				transform.localScale = new Vector3(-1,1,1);
			}
		}
	}
    //-------------------------------
    	
	protected override void Update_This ()
	{
		if(toKill) {
			delete();
		}
		else {
			updateRigidMove();
			updateAnimation();
		
			// Touch handling is skipped once thrown, until a reset clears drop.
			if(!drop) {
				if(!isTouchID(GetInstanceID())) {
					touched = false;
				}
				if(drag) {
					// The pull is measured from where the touch began and capped at dragMax.
					Vector2 v = getTouchPoint() - firstTouchPos;
					v = v.normalized*Mathf.Min(v.magnitude, dragMax);
					
					if(touched) {
						if(v.magnitude>dragMax/10) {
							updateShades(v);
						}
					}
					else {
						if(shades!=null) {
							clearShades();
						}
						drag = false;
						drop = true;
						// Thrown opposite the pull, as from a slingshot.
						Throw(-v);
					}
				}
			}
			
			Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
			// A screen y below minus half the screen height means half a screen below the bottom
			// edge.
			if(drop && screenPos.y<-Screen.height/2) {
				if(rigidbody!=null) {
					rigidbody.Sleep();
					rigidbody.useGravity = false;
				}
				transform.position = startPos;
				touched = false;
				drag = false;
				drop = false;
				SendMessage(onOutMessage);
			}
		}
	}
	
	//------------------------------------------------
	
	protected override void onTouchAction()
	{
		Debug.Log("~~~~~~~~ "+name+" touched");
		// Starts a pull only when not already touched, fixing its origin at the first touch point.
		if(!touched) {
			touched = true;
			drag = true;
			firstTouchPos = getTouchPoint();
		}
	}
}
