using UnityEngine;

public class ResourceManager {
	/// <summary>
	/// Makes an object showing the picture of the texture's atlas, with the material named after
	/// the texture when there is one.
	/// </summary>
	public static GameObject createSprite(string texture, string sprite){
		GameObject obj = new GameObject(sprite);
		SpriteTextureMap2D map = obj.AddComponent<SpriteTextureMap2D>();
		Material mat = Resources.Load(texture) as Material;
		if (mat != null){
			obj.renderer.sharedMaterial = mat;
		}
		map.setTexMap(new TextureMapPlist(texture));
		map.setPictureName(sprite);
		return obj;
	}
}
