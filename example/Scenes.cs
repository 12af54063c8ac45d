// The start's stand-in for the scene files, which are not written: on each Application.LoadLevelAdditive
// it builds just the objects that scene must hold for the game's scripts.
using UnityEngine;

public static class Scenes
{
	public static void Build(string sceneName)
	{
		Debug.Log("load scene " + sceneName);
		GameObject root = new GameObject(sceneName);
		if (sceneName.StartsWith("scene-arena"))
			BuildArena(root);
		if (sceneName.StartsWith("scene-comics"))
			root.AddComponent<SceneComics>();
		root.AddComponent<SCENE>();
	}

	/// <summary>
	/// The GAME object with what its Start and Update look for: the stars, a touch area over the play field
	/// (the screen less its bottom 192 pixels, the strip of buttons), the kill and time counters, the home, the
	/// start button, and a weapon button for each weapon an arena awards.
	/// </summary>
	static void BuildArena(GameObject root)
	{
		GameObject area = Child(root, "GAME-AREA", "GAME-AREA", new Vector3(0, 96, 10));
		area.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height - 192, 1);
		area.AddComponent<TouchObject>();

		GameObject stars = Child(root, "STARS", "STARS-COUNT", new Vector3(-300, 470, 0));
		for (int i = 1; i <= 3; i++)
			Child(stars, "star" + i, null, new Vector3(-300 + 50 * i, 470, 0)).AddComponent<SpriteTextureMap2D>();
		Child(root, "KILLS", "KILL-COUNT", new Vector3(250, 470, 0)).AddComponent<ObjectText>();
		Child(root, "TIME", "TIME-COUNT", new Vector3(0, 470, 0)).AddComponent<ObjectText>();
		Child(root, "HOME", "HOME", new Vector3(0, 300, 0));

		GameObject game = Child(root, "GAME", null, Vector3.zero);
		GameObject start = Child(game, "button-start", null, new Vector3(0, -400, -1));
		start.AddComponent<BoxCollider>().size = new Vector3(200, 80, 1);
		start.AddComponent<ObjectButtonSimple>().onTapMessage = "START-GAME";
		game.AddComponent<GAME>();

		string[] weapongs = { WEAPONGS.SWAMP, WEAPONGS.GRENADE, WEAPONGS.MINE, WEAPONGS.WIRE };
		int[] xs = { -320, -200, 200, 320 };
		for (int i = 0; i < weapongs.Length; i++)
			WeapongButton(root, weapongs[i], new Vector3(xs[i], -430, -1));
	}

	/// <summary>
	/// A ControlWeapong button with the children it looks up (its buy button above it), set to its weapon.
	/// </summary>
	public static void WeapongButton(GameObject root, string id, Vector3 pos)
	{
		GameObject button = Child(root, "weapong-" + id, null, pos);
		button.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		button.AddComponent<SpriteTextureMap2D>();
		Child(button, "icon", null, pos + Vector3.back).AddComponent<SpriteTextureMap2D>();
		Child(button, "txt-count", null, pos + new Vector3(0, -30, -2)).AddComponent<ObjectText>();
		Child(button, "button-add", null, pos + new Vector3(0, 75, -2)).AddComponent<BoxCollider>().size = new Vector3(60, 40, 1);
		button.AddComponent<ControlWeapong>().SetWeapong(id);
	}

	static GameObject Child(GameObject parent, string name, string tag, Vector3 pos)
	{
		GameObject obj = new GameObject(name);
		if (tag != null)
			obj.tag = tag;
		obj.transform.position = pos;
		obj.transform.parent = parent.transform;
		return obj;
	}
}
