/*
 * Places the object's local y at the bottom screen edge raised by the banner height, converted to
 * world units.
 */
using UnityEngine;

public class ObjectUnderBanner : ObjBase{
	void Start(){
		Vector3 pos = transform.localPosition;
		pos.y = TouchObject.screenToWorldY(-Screen.height/2 + BANNER.getSize().y);
		transform.localPosition = pos;
	}
}
