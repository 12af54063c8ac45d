/*
 * Fills a rectangular area with drifting particle objects. Start spawns particlesNumber copies of
 * one resource at random positions, scales and rotations. Each frame moves every particle at
 * constant speed toward a random target near its base position, picking a new target once it gets
 * close. A tap with onTapForce above zero sends particles toward points on the ray from the center
 * through their bases, after which they wander around their bases again. The three lists are
 * parallel and indexed by particle number.
 */
using UnityEngine;
using System.Collections;

public class ObjectCloud : TouchObject
{
	public Vector2 size = Vector2.one;
	public float particleMinRotation = 0;
	public float particleMaxRotation = 0;
	public float particleMinScale = 1;
	public float particleMaxScale = 1;
	public float particleOscillationWidth = 0.0f;
	public float particleOscillationTime = 1f;
	public bool circleCollider = false;
	public string particleName;
	public int particlesNumber = 10;
	public float onTapForce = 0;
	
	private ArrayList particles;//array of GameObjects
	private ArrayList particlesTargets;//array of Vector3
	private ArrayList particlesBase;//array of Vector3
	
	void Start()
	{
		particles = new ArrayList();
		particlesTargets = new ArrayList();
		particlesBase = new ArrayList();
		for(int k=0; k<particlesNumber; k++) {
			GameObject obj = Instantiate(Resources.Load(particleName)) as GameObject;
			float rndScale = Random.Range(particleMinScale, particleMaxScale);
			obj.transform.localScale = Vector3.one*rndScale;
			obj.transform.parent = transform;
			obj.transform.localPosition = generatePosition();
			obj.transform.RotateAround(new Vector3(0,0,1), 
				Random.Range(particleMinRotation*Mathf.PI/180, particleMaxRotation*Mathf.PI/180));
			particles.Add(obj);
			// The base must be stored before generateTarget(k), which reads particlesBase[k].
			particlesBase.Add(obj.transform.localPosition);
			particlesTargets.Add(generateTarget(k));
		}
	}
	
	//-----------------------------------------------------
	
	Vector3 generatePosition()
	{
		Vector3 v = Vector3.zero;
		// Insets the box by half the oscillation width so wandering around the base stays inside
		// size: size.x 100 and width 20 give x in [-40, 40], and targets within 10 of that stay in
		// [-50, 50].
		float w = size.x/2 - particleOscillationWidth/2;
		float h = size.y/2 - particleOscillationWidth/2;
		v.x = Random.Range(-w, w);
		v.y = Random.Range(-h, h);
		return v;
	}
	
	//-----------------------------------------------------
	
	Vector3 generateTarget(int n)
	{
		Vector3 v = Vector3.zero;
		float w = particleOscillationWidth/2;
		Vector3 b = (Vector3)particlesBase[n];
		// Targets lie in a square of side particleOscillationWidth centered on the base; z is
		// always 0.
		v.x = Random.Range(b.x-w, b.x+w);
		v.y = Random.Range(b.y-w, b.y+w);
		return v;
	}
	
	//=====================================================
	
	protected override void Update_This()
	{
		// Units per second, e.g. width 20 and time 1 give 20, so crossing the full width takes
		// about particleOscillationTime.
		float speed = particleOscillationWidth/particleOscillationTime;
		for(int k=0; k<particlesNumber; k++) {
			GameObject obj = (GameObject)particles[k];
			if(obj.animation!=null && !obj.animation.isPlaying) {
				obj.animation.Play();
			}
			Vector3 v;
			v = (Vector3)particlesTargets[k] - obj.transform.localPosition;
			// Within 5 units the particle counts as arrived and gets a fresh target before moving
			// this frame.
			if(v.magnitude<=5) {
				particlesTargets[k] = generateTarget(k);
				v = (Vector3)particlesTargets[k] - obj.transform.localPosition;
			}
			v = v.normalized*speed*Time.deltaTime;
			obj.transform.localPosition += v;
		}
	}
	
	//-----------------------------------------------------
	
	bool inRange(Vector3 v)
	{
		bool ret = false;
		// Inclusive bounds measured from the cloud's local origin.
		if(Mathf.Abs(v.x)<=size.x/2 && Mathf.Abs(v.y)<=size.y/2) {
			ret = true;
		}
		return ret;
	}
	
	//-----------------------------------------------------
	
	Vector3 getForcedTarget(int n, float force)
	{
		// A point on the direction from the center to the base at distance force, e.g. base (30,
		// 40) and force 100 give (60, 80); a base at the origin gives the origin.
		return ((Vector3)particlesBase[n]).normalized*force;
	}
	
	//=====================================================
	
	protected override void onTapAction()
	{
		if(onTapForce>0) {
			for(int k=0; k<particlesNumber; k++) {
				particlesTargets[k] = getForcedTarget(k, onTapForce);
			}
		}
	}
}
