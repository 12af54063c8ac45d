using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// Each test starts as a fresh run of the start program: a clean engine, the game's statics as at
/// load, an empty save folder, the camera and ROOT, and scene-start loaded.
/// </summary>
public static class TestWorld
{
	public static string SaveFolder;

	public static void Reset()
	{
		Fresh();
		SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Program.Boot(SaveFolder);
	}

	/// <summary>
	/// A clean engine and the game's statics as at load, as in a new process.
	/// </summary>
	public static void Fresh()
	{
		Engine.Reset();
		foreach (Type type in typeof(ObjBase).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer != null)
				type.TypeInitializer.Invoke(null, null);
		}
	}

	/// <summary>
	/// Points Resources at a folder of this test's own holding the given files (path and text in
	/// pairs) and returns the game's folder, to be set back.
	/// </summary>
	public static string OwnResources(params string[] files)
	{
		string saved = Engine.ResourcesPath;
		string folder = Path.Combine(SaveFolder, "Resources");
		for (int i = 0; i < files.Length; i += 2)
		{
			string file = Path.Combine(folder, files[i]);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, files[i + 1]);
		}
		Engine.ResourcesPath = folder;
		return saved;
	}

	/// <summary>
	/// A sound of the given length: sounds come only from Resources, so it is loaded from a folder of
	/// this test's own.
	/// </summary>
	public static AudioClip Clip(string name, float length)
	{
		string saved = OwnResources(name + ".clip", length.ToString(System.Globalization.CultureInfo.InvariantCulture));
		AudioClip clip = Resources.Load(name) as AudioClip;
		Engine.ResourcesPath = saved;
		return clip;
	}

	/// <summary>
	/// What the game logs while the action runs.
	/// </summary>
	public static string Logged(Action action)
	{
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(stdout);
		}
		return log.ToString();
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Step(Program.FrameTime);
	}

	public static void Tap(float x, float y)
	{
		Program.Tap(new Vector2(x, y));
	}

	/// <summary>
	/// A tap at a world point: the camera looks at (0,0) and one screen pixel is one world unit.
	/// </summary>
	public static void TapWorld(float x, float y)
	{
		Tap(384 + x, 512 + y);
	}

	/// <summary>
	/// Starts arena n as the map's quest point does and returns its GAME once the scene is built.
	/// </summary>
	public static GAME Arena(int n)
	{
		ObjBase.SendMessageUp("MESSAGE-SCENE-QUEST-" + n);
		for (int i = 0; i < 60; i++)
		{
			Frames(1);
			GAME[] games = UnityEngine.Object.FindObjectsOfType(typeof(GAME)) as GAME[];
			if (games.Length > 0)
				return games[0];
		}
		throw new Exception("arena " + n + " did not load");
	}
}
