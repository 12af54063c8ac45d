/*
 * Base behavior for objects that blow up. A tap calls explode directly, while collisions, triggers
 * and startMessage go through activateOnTap. The explode and generatePieces hooks are empty here
 * and are filled by subclasses. Once toKill is set, Update_This waits for any audio to finish,
 * then sends onExplodeMessage and deletes the object. Start can round the position and box
 * collider size to one decimal.
 */
using UnityEngine;

public class ObjectExplosion : TouchObject
{
	public enum SpinType
	{
		NONE = 0, ROTATE, FOLLOW
	};
	
	public float pieceSpeed = 200;
	public float pieceLifeTime = 3;
	public float delay = 2;
	public SpinType spin = SpinType.ROTATE;
	public bool explodeOnTap = true;
	public bool explodeOnCollide = true;
	public string startMessage;
	public string onExplodeMessage;
	public bool collidablePieces = false;
	public string crashSpriteName;
	public bool rootParent = true;
	public bool correctPosition = false;
	public bool correctCollider = false;
	
	protected bool toKill = false;
	protected float tapTime = 0;
	
	// Use this for initialization
	void Start ()
	{
		tapTime = -delay;
		
		if(correctPosition) {
			Vector3 v = transform.position;
			transform.position = new Vector3(correctXYZ(v.x),correctXYZ(v.y),correctXYZ(v.z));
		}
		if(correctCollider && collider!=null) {
			BoxCollider bc = gameObject.GetComponent<BoxCollider>();
			if(bc!=null) {
				Vector3 v = bc.size;
				bc.size = new Vector3(correctXYZ(v.x), correctXYZ(v.y), correctXYZ(v.z));
			}
		}
	}
	
	float correctXYZ(float xyz)
	{
		// Rounds to one decimal, e.g. 12.34 becomes 12.3.
		return Mathf.Round(xyz*10.0f)/10.0f;
	}
	
	//---------------------------------------------------
	
	protected override void Update_This ()
	{
		if(toKill) {
			// Without an AudioSource deletion happens at once; otherwise the sound plays out
			// first.
			if(audio==null || !audio.isPlaying) {
				if(onExplodeMessage!=null && onExplodeMessage.Length>0) {
					SendMessage(onExplodeMessage);
				}
				delete();
			}
		}
	}
	
	//---------------------------------------------------
	
	protected Transform getParent()
	{
		// Returns the scene root or the immediate parent, as rootParent selects.
		if(!rootParent) {
			return transform.parent;
		}
		return transform.root;
	}
	
	//-----------------------------------------------------
	
	protected virtual void generatePieces(Vector3 srcPos)
	{
	}
	
	//-----------------------------------------------------
	
	void OnCollisionEnter(Collision collision)
	{
		if(explodeOnCollide) {
			if(!toKill) {
				activateOnTap();
			}
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log(name+" was collided by "+collider.name);
		if(explodeOnCollide) {
			if(!toKill) {
				activateOnTap();
			}
		}
	}
	
	protected void createCrashSprite(Vector3 pos)
	{
		if(crashSpriteName!=null && crashSpriteName.Length>0) {
			// The sprite is looked up by this renderer's texture name and crashSpriteName, then
			// placed at pos as a sibling of this object.
			GameObject obj = ResourceManager.createSprite(renderer.material.mainTexture.name, crashSpriteName);
			if(obj!=null) {
				obj.transform.position = pos;
				obj.transform.parent = transform.parent;
			}
		}
	}
	
	//-----------------------------------------------------
	
	protected float getTorqueSpeed()
	{
		// Magnitude is 0.02 times pieceSpeed times a value from 0.5 to 1, with a random sign:
		// rounding a 0 to 1 value gives 0 or 1, and 1-2r maps that to +1 or -1. pieceSpeed 200
		// gives 2 to 4 either way.
		return 0.02f*pieceSpeed*Random.Range(-1f,-0.5f)*(1-2*Mathf.Round(Random.Range(0,1f)));
	}
	
	//-----------------------------------------------------
	
	protected virtual void explode(Vector3 pos)
	{
	}
	
	//==============================================
	
	public void Explode()
	{
		explode(transform.position);
	}
	
	public void Explode(Vector3 pos)
	{
		explode(pos);
	}
	
	//==============================================
	
	protected override void onTapAction()
	{
		// A tap explodes at once, whereas messages and collisions go through activateOnTap.
		if(!toKill && explodeOnTap) {
			Explode(transform.position);
		}
	}
	
	protected override void CatchMessage(string message)
	{
		// A matching startMessage first forwards onTapMessage when onTapMessageOn is set, then
		// calls activateOnTap.
		if(message.Length>0 && message==startMessage && !toKill) {
			if(onTapMessageOn) {
				SendMessage(onTapMessage);
			}
			activateOnTap();
		}
	}
	
}
