using UnityEngine;

public class ResourceManager {
	/// <summary>
	/// Makes an object showing the picture of the texture's atlas: its size, offset and texture
	/// coordinates. The material is left to the caller.
	/// </summary>
	public static GameObject createSprite(string texture, string sprite){
		GameObject obj = new GameObject(sprite);
		SpriteTextureMap2D map = obj.AddComponent<SpriteTextureMap2D>();
		map.setTexMap(new TextureMapPlist(texture));
		map.setPictureName(sprite);
		return obj;
	}
}
