/*
 * Animates one smoke particle that drifts from its starting local position under a constant wind
 * acceleration and optional gravity. It also grows, spins, fades in and out, and deletes itself
 * after lifeTime seconds. Position and scale come from the time since startTime, so setTime can
 * place a particle partway through its life at once.
 */
using System;
using UnityEngine;

public class ObjectSmokeSample : ObjBase{
	public float sampleScale=1;
	public float sampleAlfaFrom=1;
	public string sampleName;
	public float windDirection;
	public float windForce;
	public float sampleScaleFrom;
	public float lifeTime=10;
	public bool useGravitation;
	float startTime=Time.time;
	/// <summary>
	/// Each instance gets its own random dA, which changes the wind angle by up to ±10%.
	/// </summary>
	float dA = UnityEngine.Random.Range(-0.1f,0.1f);
	float mass = 0.01f;
	float fadeRate = 0.3f;
	Vector3 startPos = Vector3.zero;

	void Awake(){
		startPos = transform.localPosition;
	}
	void Start(){
		setAlfa(sampleAlfaFrom);
	}
	void Update(){
		move ();
		fade();
		if (Time.time - startTime > lifeTime){
			Delete(this.gameObject);
		}
	}
	public void setTime(float time){
		startTime = Time.time - time;
		move();
	}
	void fade(){
		float dt = Time.time-startTime;
		// With lifeTime 10 and fadeRate 0.3, fade-out runs over the last 3 s. When sampleAlfaFrom
		// is below 1, alpha rises linearly over the first 6 s.
		float fadeTime = lifeTime*fadeRate;
		float toCreateTime = 2.0f*lifeTime*fadeRate;
		if (dt > lifeTime - fadeTime){
			Color col = renderer.material.color;
			setAlfa(Mathf.Max(0,col.a - Time.deltaTime/fadeTime));
		}
		if (sampleAlfaFrom<1 && dt < toCreateTime){
			setAlfa(sampleAlfaFrom + (1-sampleAlfaFrom)*dt/toCreateTime);
		}
	}
	void setAlfa(float a){
		Color col = renderer.material.color;
		col.a = a;
		renderer.material.color = col;
	}
	void move(){
		if (!frozen){
			float dt = Time.time-startTime;
			float g = mass*9.8f;
			if (!useGravitation){
				g = 0;
			}
			float dAngle = (1f+dA)*windDirection*Mathf.PI/180f;
			// Displacement is a·t²/2 for constant acceleration; windForce 2 at angle 0 moves x by
			// 4 after 2 s.
			float resX = windForce * Mathf.Cos(dAngle) * dt*dt/2;
			float resY = (windForce * Mathf.Sin(dAngle) - g) * dt*dt/2;
			transform.localPosition = new Vector3(startPos.x + resX, startPos.y + resY, startPos.z);
			transform.localScale = getScale(dt);
			transform.RotateAround(new Vector3(0,0,1), Time.deltaTime/3f);
		}
	}
	Vector3 getScale(float dt){
		// The t³/125 term adds 1 to the scale at 5 s. The starting scale is at least 0.1.
		float scale = Mathf.Max(sampleScaleFrom, 0.1f) + Mathf.Pow(dt,3)/125f;
		return Vector3.one * scale * sampleScale;	
	}
}
