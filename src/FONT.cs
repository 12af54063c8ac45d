/*
 * Names the text colour styles, the horizontal and vertical alignment modes, and the material
 * names that go with each style. It also maps characters to glyph picture file names and shifts
 * laid-out rows of sprites. getMatName turns a FontType into a material name string. outText asks
 * getText to build a text GameObject, then places it at the given point and parents it to the
 * given transform, so the build step always runs before placement.
 */
using System.Collections;
using UnityEngine;

public partial class FONT : MonoBehaviour 
{
	public enum FontType : int
	{
		BASE = 0,
		WHITE,
		GLOW,
		RED,
		DARK,
		GOLD,
		GREEN,
		GREY,
		BLACK,
		GLOW_BLACK,
	}

	public enum Align : int
	{
		CENTER = 0,
		LEFT,
		RIGHT,
	}

	public enum VAlign : int
	{
		MIDDLE = 0,
		TOP,
		BOTTOM,
	}

	public static string BASE = "font-base";
	public static string WHITE = "font-white";
	public static string GLOW = "font-glow";
	public static string RED = "font-red";
	public static string DARK = "font-dark";
	public static string GOLD = "font-gold";
	public static string GREEN = "font-green";
	public static string GREY = "font-grey";
	public static string BLACK = "font-black";
	public static string GLOW_BLACK = "font-glow-black";

	private static TextureMapPlist baseMapList;

	private static int sizeBase = 72;


	/// <summary>
	/// BASE and any FontType value without a case here keep the default "font-base".
	/// </summary>
	public static string getMatName(FontType fontType)
	{
		string matName = BASE;

		switch (fontType)
		{
		case FontType.WHITE:
			matName = WHITE;
			break;

		case FontType.GLOW:
			matName = GLOW;
			break;

		case FontType.RED:
			matName = RED;
			break;

		case FontType.DARK:
			matName = DARK;
			break;

		case FontType.GOLD:
			matName = GOLD;
			break;

		case FontType.GREEN:
			matName = GREEN;
			break;

		case FontType.GREY:
			matName = GREY;
			break;

		case FontType.BLACK:
			matName = BLACK;
			break;

		case FontType.GLOW_BLACK:
			matName = GLOW_BLACK;
			break;
		}

		return matName;
	}

	/// <summary>
	/// Builds a zero-padded glyph file name from the character code. For 'A' (65) the code is under
	/// 100, so the second test replaces the first and gives "font-0065.png". For code 500 only the
	/// first test applies, giving "font-0500.png".
	/// </summary>
	private static string getPicName(char fontChar)
	{
		int code = fontChar;
		string strCode = code.ToString();

		if (code < 1000)
		{
			strCode = "0" + code.ToString();
		}

		if (code < 100)
		{
			strCode = "00" + code.ToString();
		}

		// '~' skips the code-based name and always maps to "font-0001.png".
		if (fontChar == '~')
		{
			strCode = "0001";
		}

		strCode = "font-" + strCode + ".png";

		return strCode;
	}

	private static string getBaseMapList(FontType type)
	{
		return BASE;
	}

	/// <summary>
	/// Moves each sprite in the row left by an amount set by align, where dW is the row's width
	/// deficit. With dW = 10, CENTER shifts by 5, RIGHT by 10 and LEFT by 0.
	/// </summary>
	private static void shiftRow(ArrayList row, Align align, int dW)
	{
		float xShift = 0;

		switch (align)
		{
		case Align.LEFT:
			xShift = 0;
			break;

		case Align.CENTER:
			xShift = dW / 2.0f;
			break;

		case Align.RIGHT:
			xShift = dW;
			break;
		}

		for (int j = 0; j < row.Count; ++ j)
		{
			GameObject sprite = (GameObject)row[j];
			// The shift is negative because positive x is to the right.
			sprite.transform.position += new Vector3(-xShift, 0, 0.0f);
		}
	}

	public static void outText(float x0, float y0, float z0, Transform parentTrans, int size, FontType fontType, Align align, VAlign valign, string text, out Rect textSize)
	{
		GameObject goText = FONT.getText(size, fontType, align, valign, text, out textSize);
		goText.transform.position = new Vector3(x0, y0, z0);
		goText.transform.parent = parentTrans;
	}
}
