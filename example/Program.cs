// The start: does the host's part that Unity plays for the game's scripts, through the engine stand-in,
// and plays one arena. Usage: Start.exe <arena number> [save folder] < moves
// Each input line is "<seconds> tap <x> <y>", "<seconds> msg <MESSAGE>" or "<seconds> key <KeyCode>".
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 30f;
	// With no more moves the arena plays on for at most this many seconds.
	const float IdleLimit = 900f;

	public static int Main(string[] args)
	{
		return Run(args, Console.In);
	}

	public static int Run(string[] args, TextReader input)
	{
		int arena;
		if (args.Length < 1 || !int.TryParse(args[0], out arena) || arena < 1)
		{
			Console.Error.WriteLine("usage: Start.exe <arena number> [save folder] < moves");
			return 2;
		}
		Boot(args.Length > 1 ? args[1] : Path.Combine(Environment.CurrentDirectory, "save"));
		ObjBase.SendMessageUp("MESSAGE-SCENE-QUEST-" + arena);

		string line;
		while (!Application.isQuitting && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2 || words[0].StartsWith("#"))
				continue;
			RunUntil(float.Parse(words[0], System.Globalization.CultureInfo.InvariantCulture));
			switch (words[1])
			{
			case "tap":
				Tap(new Vector2(float.Parse(words[2]), float.Parse(words[3])));
				break;
			case "msg":
				ObjBase.SendMessageUp(words[2]);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[2]));
				break;
			}
		}
		// Without more moves the arena plays on until its results have been shown a second.
		float end = Time.time + IdleLimit;
		float shown = -1f;
		while (!Application.isQuitting && Time.time < end && (shown < 0f || Time.time < shown + 1f))
		{
			Engine.Step(FrameTime);
			MenuArenaWin[] results = UnityEngine.Object.FindObjectsOfType(typeof(MenuArenaWin)) as MenuArenaWin[];
			if (shown < 0f && results.Length > 0)
			{
				shown = Time.time;
				Debug.Log("RESULTS:" + Shown(results[0], "count") + Shown(results[0], "time") + Shown(results[0], "best-count")
					+ Shown(results[0], "best-time") + Shown(results[0], "ingame"));
			}
		}
		return 0;
	}

	/// <summary>
	/// What the results menu shows in its text "txt-(part)", as " part=text", or nothing where it is hidden.
	/// </summary>
	public static string Shown(MenuArenaWin menu, string part)
	{
		GameObject obj = ObjBase.findWithNameDeep(menu.gameObject, "txt-" + part);
		if (obj == null || !obj.activeInHierarchy)
			return "";
		return " " + part + "=" + obj.GetComponent<ObjectText>().getText();
	}

	/// <summary>
	/// Sets the screen, the save folder and the main camera, then loads the first scene.
	/// </summary>
	public static void Boot(string saveFolder)
	{
		Screen.width = 768;
		Screen.height = 1024;
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		Application.levelLoader = Scenes.Build;

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -100);
		cam.AddComponent<Camera>();
		cam.AddComponent(typeof(ObjBase).Assembly.GetType("Camera2D"));

		ObjBase.initROOT();
		Application.LoadLevelAdditive("scene-start");
	}

	public static void RunUntil(float time)
	{
		while (Time.time + FrameTime / 2 < time)
			Engine.Step(FrameTime);
	}

	/// <summary>
	/// A touch at screen pixels held for one frame, then released for one.
	/// </summary>
	public static void Tap(Vector2 pos)
	{
		Input.SetTouches(pos);
		Engine.Step(FrameTime);
		Input.SetTouches();
		Engine.Step(FrameTime);
	}
}
