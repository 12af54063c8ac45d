using UnityEngine;

/// <summary>
/// One picture of a texture atlas: its trimmed size, its offset from the centre of the untrimmed
/// picture, and where it lies on the texture in pixels from the top-left corner.
/// </summary>
public class TextureMapItem {
	public Vector2 spriteOffset;
	public Vector2 spriteSize;
	public Rect textureRect;
}
