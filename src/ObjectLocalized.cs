/*
 * Re-points the SpriteTextureMap2D picture to the current language's suffix at Start. It does the
 * same whenever PUBLIC.Language() changes while the renderer is enabled, so hidden objects update
 * once shown.
 */
using System;
using UnityEngine;

public class ObjectLocalized : ObjBase
{
	private string language = string.Empty;

	private void Start()
	{
		language = PUBLIC.Language();
		updateSprite();
	}

	private void Update()
	{
		if (language != PUBLIC.Language() && renderer != null && renderer.enabled)
		{
			language = PUBLIC.Language();
			updateSprite();
		}
	}
	
	private void updateSprite()
	{
		SpriteTextureMap2D spriteTextureMap2D = gameObject.GetComponent<SpriteTextureMap2D>();
		if (spriteTextureMap2D != null)
		{
			// Keeps the text before the first dot, so a name containing dots keeps only its first
			// part.
			string name = spriteTextureMap2D.getPictureName().Split('.')[0];
			spriteTextureMap2D.setPictureName(name + PUBLIC.getLocalSuffix() + ".png");
		}
	}
}
