using UnityEngine;

public class ResourceManager {
	/// <summary>
	/// Makes an object showing the picture of the texture's atlas: its size, offset and texture
	/// coordinates, drawn with the material named as the texture, like the atlas.
	/// </summary>
	public static GameObject createSprite(string texture, string sprite){
		GameObject obj = new GameObject(sprite);
		SpriteTextureMap2D map = obj.AddComponent<SpriteTextureMap2D>();
		obj.renderer.sharedMaterial = Resources.Load(texture) as Material;
		map.setTexMap(new TextureMapPlist(texture));
		map.setPictureName(sprite);
		return obj;
	}
}
