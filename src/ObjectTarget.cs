/*
 * Enlarges the object by enlargeScale on touch or collision, then shrinks it back toward
 * startScale by one unit per second in x and y.
 */
using UnityEngine;

public class ObjectTarget : TouchObject{
	public float enlargeScale=1.5f;
	Vector3 startScale, myScale;
	bool isScaled;
	bool isTouched;

	void Start () {
		startScale = transform.localScale;
	}
	override protected void Update_This () {
		if (transform.localScale.x > startScale.x){
			float dScale = 1 * Time.deltaTime;
			myScale.x = Mathf.Max(startScale.x, myScale.x - dScale);
			myScale.y = Mathf.Max(startScale.y, myScale.y - dScale);
			// z is set to 1, not to startScale.z.
			myScale.z = 1;
			transform.localScale = myScale;
		}else{
			transform.localScale = startScale;
			// Once the object has been touched, isScaled stays true, so later touches and
			// collisions no longer enlarge it.
			if (!isTouched){
				isScaled = false;
			}
		}
	}
	override protected void onTouchAction(){
		if (!isScaled){
			enlarge();
		}
		isTouched = true;
	}
	void OnCollisionEnter(Collision collision){
		if (!isScaled){
			enlarge();
		}
	}
	void enlarge(){
		float scale = enlargeScale;
		transform.localScale = new Vector3(startScale.x*scale, startScale.y*scale, startScale.z*scale);
		myScale = startScale * scale;
		isScaled = true;
	}
}
