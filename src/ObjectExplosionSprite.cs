/*
 * Explodes a sprite into pieces built as new GameObjects that share this renderer's material and
 * show a picture from the sprite texture map. With startFromCenter, piece i uses picture
 * pieceNFrom+i and flies outward along its sprite offset, with no random position, rotation or
 * scale. Otherwise each piece gets a random picture, 2D direction, offset, z-only rotation and
 * scale. Every piece is moved by ObjectFallSimple, and with fade it fades out through iTween.
 * explode uses the same delay gate as the 2D explosion but always generates pieces.
 */
using System;
using UnityEngine;
public class ObjectExplosionSprite : ObjectExplosion
{
	public bool fade;
	public bool startFromCenter;
	public string pieceName = "piece-";
	public int pieceNFrom = 1;
	public int pieceNTo = 2;
	public int pieceNumber = 20;
	public float pieceScale = 1f;
	
	private GameObject getPiece(int id)
	{
		GameObject result = new GameObject();
		result.name = this.name + " piece";
		result.AddComponent<MeshFilter>();
		result.AddComponent<MeshRenderer>();
		result.renderer.sharedMaterial = renderer.sharedMaterial;
		result.AddComponent<SpriteTextureMap2D>();
		int num = id;
		// An id below 0 or above pieceNTo picks a random picture; generatePieces passes -1 when
		// startFromCenter is off.
		if (num < 0 || num > pieceNTo) 
			num = UnityEngine.Random.Range(pieceNFrom, pieceNTo);
		string suffix = string.Empty;
		if (pieceNFrom >= 0 && pieceNTo >= 0) suffix = num.ToString();
		// For example "piece-" with number 3 gives "piece-3.png", which is also the key looked up
		// in the texture map.
		string name = pieceName + suffix + ".png";
		SpriteTextureMap2D stmap = result.GetComponent<SpriteTextureMap2D>();
		stmap.setPictureName(name);
		TextureMapItem tmItem = stmap.getTexMap().getItem(name);
		// The zero offset is the sprite offset as a fraction of sprite size: offset (10,20) with
		// size (100,200) gives (0.1,0.1).
		stmap.setZeroOffset(new Vector2(tmItem.spriteOffset.x/tmItem.spriteSize.x, tmItem.spriteOffset.y/tmItem.spriteSize.y));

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
			Vector3 force = Vector3.zero;
			Vector3 pos = srcPos;
			Quaternion qrot = transform.rotation;
			float scale = pieceScale;
			
			int startFrom = -1;
			if (startFromCenter)
				startFrom = i + pieceNFrom;
			GameObject piece = getPiece(startFrom);
			piece.name += i.ToString();
			ObjectFallSimple ofs = piece.AddComponent<ObjectFallSimple>();

			if (startFromCenter)
			{
				// Direction from the sprite's offset; a zero offset normalizes to zero, so the
				// piece gets no velocity.
				Vector2 outward = (Vector2)(getSprVector(piece).normalized);
				force = new Vector3(outward.x*10f, outward.y*10f, 0f);
			}
			else
			{
				force = new Vector3(UnityEngine.Random.Range(-100, 100),UnityEngine.Random.Range(-100, 100), 0f);
				pos += force.normalized*UnityEngine.Random.Range(5, 40);
				qrot = UnityEngine.Random.rotation;
				// Keeps only the z and w components, leaving a turn about the z axis for a flat
				// sprite.
				qrot.x = qrot.y = 0f;
				scale = UnityEngine.Random.Range(pieceScale/2f, pieceScale);
			}
			
			piece.transform.position = pos;
			if (spin == ObjectExplosion.SpinType.ROTATE)
			{
				if (!startFromCenter)
					piece.transform.rotation = qrot;
				ofs.addTorque(getTorqueSpeed());
			}
			piece.transform.parent = getParent();
			piece.transform.localScale = (gameObject.transform.localScale)*scale;
			
			// Speed is random between half and all of pieceSpeed, along the force direction.
			ofs.addVelocity(force.normalized*UnityEngine.Random.Range(pieceSpeed / 2f, pieceSpeed));			
			ofs.spin = spin;
			ofs.lifeTime = pieceLifeTime*(1f + UnityEngine.Random.Range(-0.1f, 0.1f));
			ofs.accelerationRate = 1000;
			
			if (fade)
			{
				// Fading over 95 percent of the lifetime makes the piece transparent just before
				// ObjectFallSimple deletes it.
				iTween.FadeTo(piece, 0f, ofs.lifeTime*0.95f);
			}
		}	
	}
	
	private Vector3 getSprVector(GameObject obj)
	{
		Vector3 result = Vector3.zero;
		
		SpriteTextureMap2D stmap2d = obj.GetComponent<SpriteTextureMap2D>();
		if (stmap2d != null) result = stmap2d.getOffset();
		
		return result;
	}
	
	protected override void explode(Vector3 pos)
	{
		if (Time.time - tapTime >= delay)
		{
			tapTime = Time.time;
			createCrashSprite(transform.position);
			generatePieces(pos);
			if (explodeOnTap)
			{
				toKill = true;
				if (renderer != null) renderer.enabled = false;
				if (collider != null) collider.enabled = false;
			}
		}
	}
}
