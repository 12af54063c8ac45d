/*
 * Breaks this object into a burst of prefab pieces loaded from Resources, each moved by an
 * ObjectFallSimple with a random outward velocity, lifetime and optional spin. explode only runs
 * once the inherited delay has passed since the last tap; it spawns a crash sprite and the pieces,
 * hides this object when explodeOnTap is set, then runs the callback stored by setOnExplodeAction.
 * Hitting a collider tagged with groundTag sets explodeOnTap and triggers activateOnTap.
 */
using System;
using UnityEngine;
public class ObjectExplosion2D : ObjectExplosion
{
	public string pieceName;
	public string explosionName;
	public int pieceNFrom = 1;
	public int pieceNTo = 2;
	public int pieceNumber = 20;
	public float pieceScale = 1f;
	public string groundTag = "GROUND";
	
	private Action onExplodeAction;
	
	private GameObject getPiece(string pName)
	{
		// The piece is loaded by resource name and starts at this object's position and rotation;
		// generatePieces moves it afterwards.
		GameObject result = GameObject.Instantiate(Resources.Load(pName), transform.position, transform.rotation) as GameObject;
		if (collidablePieces)
		{
			result.AddComponent< Rigidbody >();
			result.AddComponent< SphereCollider >();
		}
		return result;
	}

	protected override void generatePieces(Vector3 srcPos)
	{
		for (int i = 0; i < pieceNumber; i++)
		{
			string name = pieceName;
			Vector3 force = Vector3.zero;
			Vector3 pos = srcPos;
			Quaternion qrot = transform.rotation;
			float scale = pieceScale;
			// The integer Random.Range excludes its upper bound, so with the defaults 1 and 2 the
			// suffix is always "1". A negative bound leaves the name without a suffix.
			if (pieceNFrom >= 0 && pieceNTo >= 0) name += UnityEngine.Random.Range(pieceNFrom, pieceNTo).ToString();
			
			GameObject piece = getPiece(name);
			piece.name += i.ToString();
			ObjectFallSimple ofs = piece.AddComponent<ObjectFallSimple>();

			force = new Vector3(UnityEngine.Random.Range(-100, 100),UnityEngine.Random.Range(-100, 100),UnityEngine.Random.Range(-100, 100));
			// Offsets the start 5 to 39 units along the random direction, because the integer
			// Range excludes 40.
			pos += force.normalized * UnityEngine.Random.Range(5, 40);
			qrot = UnityEngine.Random.rotation;
			scale = UnityEngine.Random.Range(pieceScale/2f, pieceScale);
			
			piece.transform.position = pos;
			if (spin == ObjectExplosion.SpinType.ROTATE)
			{
				piece.transform.rotation = qrot;
				ofs.addTorque(getTorqueSpeed());
			}
			piece.transform.parent = getParent();
			// Final scale is this object's localScale times a random factor between half and all
			// of pieceScale.
			piece.transform.localScale = (gameObject.transform.localScale)*scale;
			
			ofs.addVelocity(force.normalized*UnityEngine.Random.Range(pieceSpeed / 2f, pieceSpeed));
			ofs.spin = spin;
			// Lifetime varies by up to 10 percent, so pieceLifeTime 2 gives 1.8 to 2.2 seconds.
			ofs.lifeTime = pieceLifeTime*(1 + UnityEngine.Random.Range(-0.1f, 0.1f));
			ofs.accelerationRate = 1000;
		}	
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		if (groundTag != null && collision.collider.gameObject.tag == groundTag)
		{
			explodeOnTap = true;
			activateOnTap();
		}
	}
	
	public void setOnExplodeAction(Action action)
	{
		onExplodeAction = action;
	}
	
	protected override void explode(Vector3 pos)
	{
		if (Time.time - tapTime >= delay)
		{
			tapTime = Time.time;
			createCrashSprite(transform.position);

			// Pieces are skipped when the frame rate is 10 fps or lower, that is when deltaTime is
			// at least 0.1 s.
			if (1f/Time.deltaTime > 10f)
				generatePieces(pos);
			if (explodeOnTap)
			{
				toKill = true;
				// Hides the object and stops its collisions while toKill is set.
				if (renderer != null) renderer.enabled = false;
				if (collider != null) collider.enabled = false;
			}

			if (onExplodeAction != null)
			    onExplodeAction();
		}
	}
}
