/*
 * Builds a hanging chain under this object when it wakes. It first takes its last child as the
 * core object, then spawns chainsNumber links downward, each parented to and hinged from the one
 * above. Finally it hangs the core below the last link. Links alternate between two resource
 * prefabs and swing only in the XY plane, with the top link pinned in place.
 */
using UnityEngine;
using System.Collections;

public class ObjectChains : ObjBase
{
	private GameObject coreObject;
	/// <summary>
	/// Most recently created link; the next link is placed below it and parented to it. It starts
	/// as this object itself.
	/// </summary>
	private GameObject chainLast;
	public int chainsNumber = 3;
	public float chainMass = 0.01f;
	public float chainDistance = 10;
	public string chainName1 = "chain1";
	public string chainName2 = "chain2";
	
	/// <summary>
	/// Links in creation order, top to bottom; AttachCoreObject reads the last entry.
	/// </summary>
	private ArrayList chains = new ArrayList();
	
	//=====================================================
	
	private void initChains()
	{
		chainLast = gameObject;
		for(int k=0; k<chainsNumber; k++) {
			Vector3 pos = chainLast.transform.position;
			int dr = -1;
			// A dr of -1 places each link chainDistance below the previous one, e.g. a parent at y
			// 0 with chainDistance 10 gives links at -10, -20 and -30.
			pos.y += dr*chainDistance;
			Quaternion rot = chainLast.transform.rotation;
			string nm = chainName2;
			// k/2 is integer division, so this tests k mod 2: even k (0, 2, ...) takes chainName1
			// and odd k takes chainName2.
			if(k-2*Mathf.Floor(k/2)==0) {
				nm = chainName1;
			}
			// The loaded prefab must carry a Rigidbody, since its rigidbody is used below without
			// a null check.
			GameObject cObj = Instantiate(Resources.Load(nm), pos, rot) as GameObject;
			cObj.transform.parent = chainLast.transform;
			cObj.gameObject.AddComponent<HingeJoint>();
			// Freezing Z position and X/Y rotation leaves each link free only to move and turn
			// within the XY plane.
			cObj.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX
							| RigidbodyConstraints.FreezeRotationY;
			// The top link is also frozen in X and Y, pinning the chain's upper end.
			if(k==0) {
				cObj.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY
							| RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX
							| RigidbodyConstraints.FreezeRotationY;
			}
			cObj.rigidbody.mass = chainMass;
			cObj.rigidbody.useGravity = true;
			// The hinge added to the previous link on the last pass gets its body here; on the
			// first pass this object's own hinge is used if it has one. The anchor is the new
			// link's local position, which is relative to the previous link because of the
			// parenting above.
			if(chainLast.hingeJoint!=null) {
				HingeJoint hg = chainLast.hingeJoint;
				hg.connectedBody = cObj.rigidbody;
				pos = cObj.transform.localPosition;
				hg.anchor = cObj.transform.localPosition;
				hg.axis = new Vector3(0,0,1);
			}
			chainLast = cObj;
			chains.Add(cObj);
		}
	}
	
	//-----------------------------------------------------
	
	private void initChains2()
	{
		chainLast = gameObject;
		for(int k=0; k<chainsNumber; k++) {
			Vector3 pos = chainLast.transform.position;
			pos.y -= chainDistance;
			Quaternion rot = chainLast.transform.rotation;
			string nm = chainName2;
			if(k-2*Mathf.Floor(k/2)==0) {
				nm = chainName1;
			}
			GameObject cObj = Instantiate(Resources.Load(nm), pos, rot) as GameObject;
			cObj.transform.parent = chainLast.transform;
			
			cObj.gameObject.AddComponent<FixedJoint>();
			
			// Index 0 pins the top link, as in initChains.
			setRigidBody(cObj, chainMass, k);
			connectObjects(chainLast, cObj);
			
			chainLast = cObj;
			chains.Add(cObj);
		}
	}
	
	//-----------------------------------------------------
	
	private void setRigidBody(GameObject obj, float mass, int zeroIndex)
	{
		// Adds a Rigidbody only when one is missing, but always overwrites its constraints, mass
		// and gravity.
		if(obj.rigidbody==null) {
			obj.AddComponent<Rigidbody>();
		}
		Rigidbody rb = obj.rigidbody;
		rb.constraints = RigidbodyConstraints.FreezePositionZ
			| RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		if(zeroIndex==0) {
			rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX
							| RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
		}
		rb.mass = mass;
		rb.useGravity = true;
	}
	
	//-----------------------------------------------------
	
	private void connectObjects(GameObject mainObj, GameObject slaveObj)
	{
		// Does nothing unless mainObj carries a HingeJoint.
		if(mainObj.GetComponent<HingeJoint>()!=null) {
			HingeJoint hg = mainObj.GetComponent<HingeJoint>();
			hg.connectedBody = slaveObj.rigidbody;
			hg.anchor = slaveObj.transform.localPosition;
			hg.axis = new Vector3(0,0,1);
		}
	}
	
	//-----------------------------------------------------
	
	private void AttachCoreObject()
	{
		// Requires at least one link; with chainsNumber 0 the index is -1 and this throws.
		GameObject lastObj = (GameObject)chains[chains.Count-1];
		Vector3 lastObjPos = lastObj.transform.position;
		// Hangs the core one link-height below the last link, using getObjSize so a Sprite2D's
		// size wins over the scale.
		coreObject.transform.position = new Vector3(lastObjPos.x, 
									lastObjPos.y - getObjSize(lastObj).y, lastObjPos.z);
		if(coreObject.rigidbody==null) {
			// Index 1 leaves a newly given body free to swing rather than pinned.
			setRigidBody(coreObject, chainMass, 1);
		}
		// The last link's hinge was added in initChains but not connected there, so this closes
		// the chain.
		lastObj.hingeJoint.connectedBody = coreObject.rigidbody;
	}
	
	private GameObject getCoreObject()
	{
		return transform.GetChild(transform.GetChildCount()-1).gameObject;
	}
	
	//-----------------------------------------------------
	
	Vector2 getObjSize(GameObject obj)
	{
		Vector3 scale = obj.transform.localScale;
		Vector2 size = new Vector2(scale.x, scale.y);
		Sprite2D spr = obj.GetComponent<Sprite2D>();
		if(spr!=null) {
			size = spr.Size;
		}
		return size;
	}
	
	//=====================================================
	
	void Awake()
	{
		// Order matters: the core must be read before the first link becomes this object's last
		// child, and AttachCoreObject needs the filled chains list.
		coreObject = getCoreObject();
		print(coreObject.ToString());
		initChains();
		AttachCoreObject();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
