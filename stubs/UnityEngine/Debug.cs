// Headless stand-in for Unity's Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>Nothing is drawn headless.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
