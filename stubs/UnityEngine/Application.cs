// Headless stand-in for Unity's Application: URLs and quitting are printed, level loads go to a hook.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Builds the named scene's objects; set by the start program or a test.</summary>
		public static Action<string> levelLoader;
		public static bool isQuitting;
		static string dataPath;

		/// <summary>Defaults to a folder under the system temp folder; created when asked for.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = dataPath ?? Path.Combine(Path.GetTempPath(), "unity-persistent-data");
				Directory.CreateDirectory(path);
				return path;
			}
			set { dataPath = value; }
		}

		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }

		public static void Quit()
		{
			isQuitting = true;
			Console.WriteLine("Application.Quit");
		}

		public static void LoadLevelAdditive(string name)
		{
			if (levelLoader == null) Debug.LogError("Level '" + name + "' couldn't be loaded: no level loader is set");
			else levelLoader(name);
		}
	}
}
