using System.Collections;
using UnityEngine;

public partial class FONT
{
	/// <summary>
	/// Builds one glyph sprite per character, named after its picture, scaled by size/sizeBase, in
	/// rows of height size split at new lines. Rows start at x 0 and are moved by shiftRow for the
	/// alignment; TOP puts the block below y 0, BOTTOM above it, MIDDLE around it. A character
	/// without a picture in the atlas, a space included, takes sizeBase*0.6 of width. textSize is the
	/// block's rectangle.
	/// </summary>
	public static GameObject getText(int size, FontType fontType, Align align, VAlign valign, string text, out Rect textSize)
	{
		if (baseMapList == null)
		{
			baseMapList = new TextureMapPlist(getBaseMapList(fontType));
		}
		Material mat = Resources.Load(getMatName(fontType)) as Material;
		float scale = (float)size / sizeBase;

		GameObject goText = new GameObject("text");
		string[] lines = text.Split('\n');
		float height = lines.Length * size;
		float top = 0;

		switch (valign)
		{
		case VAlign.MIDDLE:
			top = height / 2;
			break;

		case VAlign.BOTTOM:
			top = height;
			break;
		}

		float width = 0;

		for (int i = 0; i < lines.Length; ++ i)
		{
			ArrayList row = new ArrayList();
			float x = 0;
			float y = top - (i + 0.5f) * size;

			for (int j = 0; j < lines[i].Length; ++ j)
			{
				string picName = getPicName(lines[i][j]);
				GameObject objSprite = new GameObject(picName);
				SpriteTextureMap2D map = objSprite.AddComponent<SpriteTextureMap2D>();
				if (mat != null)
				{
					objSprite.renderer.sharedMaterial = mat;
				}
				map.Size = new Vector2(sizeBase * 0.6f, sizeBase);
				map.setTexMap(baseMapList);
				map.setPictureName(picName);

				float w = map.Size.x * scale;
				objSprite.transform.position = new Vector3(x + w / 2, y, 0.0f);
				objSprite.transform.parent = goText.transform;
				objSprite.transform.localScale = new Vector3(scale, scale, 1.0f);
				row.Add(objSprite);
				x += w;
			}

			shiftRow(row, align, Mathf.RoundToInt(x));
			width = Mathf.Max(width, x);
		}

		float left = 0;

		switch (align)
		{
		case Align.CENTER:
			left = -width / 2;
			break;

		case Align.RIGHT:
			left = -width;
			break;
		}

		textSize = new Rect(left, top - height, width, height);

		return goText;
	}
}
