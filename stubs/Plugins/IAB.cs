// Stands in for IAB, the in-app billing plugin: billing answers, but every purchase comes back unpaid
// (MESSAGE_IAP_BUYFAIL to ROOT) unless a test has called PayNextPurchaseForTest() just before.
using UnityEngine;

public static class IAB
{
	static bool payNext;

	public static bool Available()
	{
		return true;
	}

	public static void Purchase(string id)
	{
		string message = payNext ? "MESSAGE_IAP_BUYCOMPLETE" : "MESSAGE_IAP_BUYFAIL";
		payNext = false;
		Debug.Log("IAB: purchase " + id + " -> " + message);
		GameObject.Find("ROOT").transform.SendMessageUpwards("MessageManager", message, SendMessageOptions.DontRequireReceiver);
	}

	// For tests only: the next Purchase, and only that one, is paid.
	public static void PayNextPurchaseForTest()
	{
		payNext = true;
	}
}
