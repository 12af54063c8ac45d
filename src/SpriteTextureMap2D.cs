using UnityEngine;

/// <summary>
/// Shows one named picture of the atlas of its material's texture. The picture is drawn at its
/// atlas offset, moved back by zeroOffset (a fraction of its size). A name missing from the atlas
/// is kept but changes nothing on screen.
/// </summary>
public class SpriteTextureMap2D : Sprite2D {
	public string pictureName = string.Empty;
	TextureMapPlist texMap;
	Vector2 offset;
	Vector2 zeroOffset;

	protected override void Awake(){
		if (pictureName.Length > 0){
			setPictureName(pictureName);
		}else{
			updateCenter();
		}
	}

	public void setPictureName(string name){
		pictureName = name;
		TextureMapItem item = getTexMap().getItem(name);
		if (item != null){
			Size = item.spriteSize;
			TextureCoords = item.textureRect;
			textureSize = getTexMap().textureSize;
			offset = item.spriteOffset;
		}
		updateCenter();
	}

	public string getPictureName(){
		return pictureName;
	}

	public TextureMapPlist getTexMap(){
		if (texMap == null){
			string textureName = string.Empty;
			if (renderer.sharedMaterial != null && renderer.sharedMaterial.mainTexture != null){
				textureName = renderer.sharedMaterial.mainTexture.name;
			}
			texMap = new TextureMapPlist(textureName);
		}
		return texMap;
	}

	/// <summary>
	/// Uses the given atlas instead of the one named after the material's texture.
	/// </summary>
	public void setTexMap(TextureMapPlist map){
		texMap = map;
	}

	public void setZeroOffset(Vector2 zero){
		zeroOffset = zero;
		updateCenter();
	}

	public Vector2 getOffset(){
		return offset;
	}

	void updateCenter(){
		center = new Vector2(offset.x - zeroOffset.x * Size.x, offset.y - zeroOffset.y * Size.y);
		UpdateMesh();
	}
}
