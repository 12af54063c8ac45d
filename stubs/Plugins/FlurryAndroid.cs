// Stands in for FlurryAndroid, the Flurry analytics plugin for Android: keeps whether a session is open and
// prints each event with its parameters to standard output instead of sending it.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	static bool sessionOpen;

	public static void onStartSession(string apiKey, bool first, bool second)
	{
		sessionOpen = true;
		Debug.Log("FlurryAndroid: session started (key " + apiKey + ")");
	}

	public static void logEvent(string eventName, bool timed)
	{
		Print(eventName, "timed=" + timed);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters)
			pairs.Add(p.Key + "=" + p.Value);
		Print(eventName, string.Join(", ", pairs.ToArray()));
	}

	public static void onEndSession()
	{
		sessionOpen = false;
		Debug.Log("FlurryAndroid: session ended");
	}

	static void Print(string eventName, string parameters)
	{
		Debug.Log("FlurryAndroid: event " + eventName + " {" + parameters + "}" + (sessionOpen ? "" : " (no session open)"));
	}
}
