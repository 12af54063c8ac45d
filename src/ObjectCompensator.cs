/*
 * Each frame while parented, subtracts the world rotation's x, y and z, scaled by rateXYZ times
 * deltaTime, from the local rotation's components, and takes w from the world rotation.
 */
using UnityEngine;

public class ObjectCompensator : ObjBase
{
	public Vector3 rateXYZ = new Vector3(0.5f, 0.5f, 0.5f);
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 rot = rateXYZ*Time.deltaTime;
		Transform mainObj = transform.parent;
		if(mainObj!=null) {
			Quaternion mainRot = transform.rotation;
			Quaternion localRot = transform.localRotation;
			transform.localRotation = new Quaternion(localRot.x-mainRot.x*rot.x,
				localRot.y-mainRot.y*rot.y, localRot.z-mainRot.z*rot.z, mainRot.w);
		}
	}
}
