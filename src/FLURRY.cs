using UnityEngine;
using System.Collections.Generic;

public class FLURRY : MonoBehaviour {

	#region UNITY
	private static bool firstStart = true;
	
	#if UNITY_EDITOR
	#elif UNITY_ANDROID
	                
	public static void open(){
		FlurryAndroid.onStartSession( "YOUR_FLURRY_API_KEY", true, false);
		if(firstStart){
			FlurryAndroid.logEvent("GameStart",true);
		}
		firstStart = false;
	}
	
	public static void sendArenaResult(string arena_id, int stars, int score, int ingameAward, int ingameAccount){
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add( "arena id", arena_id);
		dict.Add( "stars", stars.ToString() );
		dict.Add( "score", score.ToString() );
		dict.Add( "award ingame", ingameAward.ToString() );
		dict.Add( "account ingame", ingameAccount.ToString() );
		dict.Add( "device_id", SystemInfo.deviceUniqueIdentifier);
		FlurryAndroid.logEvent("arenaResult", dict);
	}
	
	public static void sendEvent(string eventName, string eventValue){
		Debug.Log( ""+ "**********>>> FLURRY.sendEvent: "+ eventName + ": " + eventValue);
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add( "value", eventValue);
		dict.Add( "device_id", SystemInfo.deviceUniqueIdentifier);
		FlurryAndroid.logEvent(eventName, dict);
	}
	
	public static void sendEvent(string eventName, Dictionary<string, string> dict){
		Debug.Log( ""+ "**********>>> FLURRY.sendEvent: "+ eventName + ": " + dict);
		FlurryAndroid.logEvent(eventName, dict);
	}
	
	public static void close(){
		FlurryAndroid.onEndSession();
	}
#endif
	#endregion
}
