// Stands in for TapJoy, the offer wall plugin: prints what was asked of it; there is no offer wall here.
using UnityEngine;

public static class TapJoy
{
	public static void CheckEngagements()
	{
		Debug.Log("TapJoy: CheckEngagements asked");
	}

	public static void ShowOffers()
	{
		Debug.Log("TapJoy: ShowOffers asked");
	}
}
