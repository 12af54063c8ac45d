/*
 * Checks how ObjectText lays out glyphs. Each label gets one block child, whose children are
 * sprites named by character code: "A" gives font-0065.png and U+0414 gives font-1044.png. The
 * tests cover centred and left rows, the choice by language, the global message form and its close
 * tap, and an atlas-sized button sprite loaded from a Resources folder the test owns.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class TextTests
{
	/// <summary>
	/// Requires exactly one block under the label and returns the block's children in child order,
	/// which is the order of the characters.
	/// </summary>
	static Transform[] Glyphs(GameObject label)
	{
		Assert.Equal(1, label.transform.childCount);
		Transform block = label.transform.GetChild(0);
		Transform[] glyphs = new Transform[block.childCount];
		for (int i = 0; i < glyphs.Length; i++) glyphs[i] = block.GetChild(i);
		return glyphs;
	}

	static ObjectText Label(string text)
	{
		// Glyphs exist only after redraw. setTextAll alone builds nothing that Glyphs can read.
		ObjectText txt = new GameObject("label").AddComponent<ObjectText>();
		txt.setTextAll(text);
		txt.redraw();
		return txt;
	}

	[Fact]
	public void TwoRowsCentredOrLeftAligned()
	{
		TestWorld.Reset();
		ObjectText txt = Label("AB\nC");
		Transform[] g = Glyphs(txt.gameObject);
		Assert.Equal(new[] { "font-0065.png", "font-0066.png", "font-0067.png" }, System.Array.ConvertAll(g, t => t.name));
		Assert.Equal(g[0].position.y, g[1].position.y, 3);
		Assert.True(g[2].position.y < g[0].position.y);
		Assert.True(g[1].position.x > g[0].position.x);
		// In centred layout each row is centred on x = 0: A and B sit on either side of it, and
		// the lone C sits on it.
		Assert.Equal(0f, (g[0].position.x + g[1].position.x) / 2, 3);
		Assert.Equal(0f, g[2].position.x, 3);

		txt.setAlign(FONT.Align.LEFT);
		txt.redraw();
		g = Glyphs(txt.gameObject);
		// With LEFT both row starts line up, at a positive x, and the measured text rectangle
		// starts at xMin 0.
		Assert.Equal(g[0].position.x, g[2].position.x, 3);
		Assert.True(g[0].position.x > 0);
		Assert.True(txt.getTextSize().width > 0 && txt.getTextSize().xMin == 0);
	}

	[Fact]
	public void GlobalMessageIsDrawnWithItsAlignmentAndClosesOnItsButton()
	{
		TestWorld.Reset();
		MESSAGE.OutGlobal("Wave 3\nstarts now", FONT.Align.LEFT);
		TestWorld.Frames(1);
		GameObject form = GameObject.Find("MESSAGE-FORM(Clone)");
		ObjectText txt = ObjBase.findWithNameDeep(form, "text").GetComponent<ObjectText>();
		Assert.Equal("Wave 3\nstarts now", txt.getText());
		Assert.True(txt.getTextSize().width > 0 && txt.getTextSize().xMin == 0);

		// World (0, -300) is screen (384, 212), where the test expects the form's close button.
		TestWorld.TapWorld(0, -300);
		TestWorld.Frames(1);
		Assert.True(form == null, "the form is closed");
	}

	[Fact]
	public void RussianTextDrawnInRussian()
	{
		TestWorld.Reset();
		ObjectText txt = new GameObject("label").AddComponent<ObjectText>();
		// The label holds an English and a Russian text. Each redraw picks one by the current
		// language.
		txt.setText("A", "\u0414");
		txt.redraw();
		Assert.Equal("font-0065.png", Glyphs(txt.gameObject)[0].name);
		PUBLIC.SetLanguage("RUSSIAN");
		txt.redraw();
		Assert.Equal("font-1044.png", Glyphs(txt.gameObject)[0].name);
		// Sets English back so the language change does not carry into later tests.
		PUBLIC.SetLanguage("ENGLISH");
	}

	[Fact]
	public void ButtonSpriteShowsOnAndOffInTurnOnTaps()
	{
		TestWorld.Reset();
		// The material's texture "buttons" has an atlas: the pictures take their sizes from it.
		string resources = TestWorld.OwnResources("button.mat", "texture=buttons\n", "buttons.png", "", "buttons.plist.xml", "<?xml version=\"1.0\"?><plist version=\"1.0\"><dict>"
			+ "<key>frames</key><dict>"
			+ "<key>off</key><dict><key>spriteOffset</key><string>{0,0}</string><key>spriteSize</key><string>{100,40}</string>"
			+ "<key>textureRect</key><string>{{0,0},{100,40}}</string></dict>"
			+ "<key>on</key><dict><key>spriteOffset</key><string>{0,0}</string><key>spriteSize</key><string>{90,30}</string>"
			+ "<key>textureRect</key><string>{{0,40},{90,30}}</string></dict></dict>"
			+ "<key>metadata</key><dict><key>size</key><string>{128,128}</string></dict></dict></plist>");
		// Only the button is built from that folder: the atlas is read when its sprite wakes.
		GameObject go = new GameObject("button");
		go.transform.parent = ObjBase.ROOT.transform;
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		// The material is loaded while Resources points at the test folder. The folder is set back
		// only after the sprite has been added.
		go.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load("button") as Material;
		SpriteTextureMap2D spr = go.AddComponent<SpriteTextureMap2D>();
		go.AddComponent<ObjectButtonSprite>();
		Engine.ResourcesPath = resources;

		// The first frame wakes the sprite. It shows "off", sized 100 by 40 from the atlas's
		// spriteSize.
		TestWorld.Frames(1);
		Assert.Equal("off", spr.getPictureName());
		Assert.Equal(40f, spr.Size.y);
		// Screen (384, 512) is world (0, 0), inside the button's 100-unit collider. Each tap
		// switches the picture: "on" is 90 by 30.
		TestWorld.Tap(384, 512);
		Assert.Equal("on", spr.getPictureName());
		Assert.Equal(30f, spr.Size.y);
		TestWorld.Tap(384, 512);
		Assert.Equal("off", spr.getPictureName());
	}
}
