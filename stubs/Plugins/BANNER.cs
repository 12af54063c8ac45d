// Stands in for BANNER, the ad banner plugin: a banner that is off and of size zero.
using UnityEngine;

public static class BANNER
{
	public static bool isOn()
	{
		return false;
	}

	public static void UpdateOrientation()
	{
	}

	public static Vector2 getSize()
	{
		return Vector2.zero;
	}
}
