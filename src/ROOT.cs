/*
 * Loads scenes in response to string messages and passes every message on to its children.
 * MessageManager maps each known message to a scene opener, hands it to DARKNESS.DarknessOn, then
 * broadcasts the message down the hierarchy unless it holds a link. Each opener goes through
 * openScene, which deletes the current scene, records its name for the back arrow and loads the
 * new one additively. Update keeps a smoothed frame rate and calls refreshMemory, which unloads
 * unused assets at most once every five seconds.
 */
using UnityEngine;
using System;

public class ROOT : MonoBehaviour
{
	private float unloadTime;
	private string questSceneName;
	private string currSceneName;
	private string comics_start;
	private GameObject bank;

	private static float fps=-1;
	private static float fpsMin=60;
	static public float GetFPS()
	{
		// Averages the smoothed rate with the lowest smoothed rate seen, e.g. fps 50 and fpsMin 40
		// give 45.
		return (fps+fpsMin)/2;
	}

	void  Awake()
	{
		Debug.Log("ROOT Awake");

		ObjBase.initROOT();
		FLURRY.open();
	}
	public float getFPS()
	{
		return fps;
	}
	public float getFPSMin()
	{
		return fpsMin;
	}
	public void MessageManager(string message)
	{
		if(message!=null && message.Length>0)
			Debug.Log("ROOT catched message: "+message);

		// "MESSAGE-SCENE-QUEST-3" gives num 3 and arena record 2, since the number is 1-based; the
		// message is then rewritten so the switch below opens the quest scene and the rewritten
		// text is what gets broadcast.
		if(message.Contains("MESSAGE-SCENE-QUEST"))
		{ 
			var num=int.Parse(message.Replace("MESSAGE-SCENE-QUEST-",string.Empty)); 
			var maparena=MAPS.GetRecordArena((uint)(num-1));
			GAME.arenaID=maparena.id;
			questSceneName=maparena.visual;
			message="MESSAGE-START-ARENA";
		}
		
		if(message.Contains("SCENE-COMICS:"))
		{	
			comics_start=message.Replace("SCENE-COMICS:",string.Empty);
			// The scene name after the prefix is kept in comics_start for openSceneComics to load.
			DARKNESS.DarknessOn( openSceneComics );
		}
		switch(message)
		{
		case "MESSAGE-START-ARENA":
				DARKNESS.DarknessOn( openSceneQuest );
				break;
		case "MESSAGE-SCENE-CREATE":	
				DARKNESS.DarknessOn( openSceneCreate );
				break;
		case "MESSAGE-SCENE-MAIN":	
				DARKNESS.DarknessOn( openSceneMain );
				break;
		case "MESSAGE-ABILITIES-CLICK":
				DARKNESS.DarknessOn( openSceneAbilities );
				break;
		case "MESSAGE-SHOP-CLICK":
				DARKNESS.DarknessOn( openSceneShop );
				break;
		case "MESSAGE-CREW-CLICK":
				DARKNESS.DarknessOn( openSceneCrew );
				break;
		case "MESSAGE-ARROW-BACK":
				// currSceneName is the last name passed to openScene, so the target depends on
				// which scene is showing.
				switch(currSceneName)
				{
					case "scene-abilities":	DARKNESS.DarknessOn( openSceneShop );
											break;
					case "scene-main":	DARKNESS.DarknessOn( openSceneStart );
										break;
					case "scene-create":
										DARKNESS.DarknessOn( openSceneStart );
										break;
					default:			DARKNESS.DarknessOn( openSceneMain );
										break;
				}
				break;
		case "MESSAGE-SCENE-ARENA":
				DARKNESS.DarknessOn( openSceneArena );
				break;
		case "MESSAGE-SCENE-RESTART":
				DARKNESS.DarknessOn( openSceneArena );
				break;
		case "MESSAGE-SCENE-NEXT":
				// Moves GAME.arenaID on first, because openSceneArena looks up the scene from that
				// id.
				GAME.arenaID=MAPS.GetRecordArenaNext(GAME.arenaID).id;
				DARKNESS.DarknessOn( openSceneArena );
				break;
		case "BUTTON-SOUND":ObjBase.mute=!ObjBase.mute;
				break;
		case "BUTTON-MUSIC":
				if(SoundManager.MANAGER.isMuted())
					SoundManager.MANAGER.Unmute();
				else
					SoundManager.MANAGER.Mute();
				break;
		case "BUTTON-SETTINGS":	PUBLIC.OutMenu("MENU-SETTINGS");
								break;
		case "MESSAGE_LANGUAGE":
								Debug.Log("--- change language -----");
								if(PUBLIC.Language()=="RUSSIAN")
									PUBLIC.SetLanguage("ENGLISH");
								else
									PUBLIC.SetLanguage("RUSSIAN");
								DARKNESS.DarknessOn( openSceneMain );
								break;
		case "RUSSIAN":
				PUBLIC.SetLanguage("RUSSIAN");
				break;
		case "ENGLISH":
				PUBLIC.SetLanguage("ENGLISH");
				break;
		case "WELVIVO.RU":
								Application.OpenURL("http://studio.example");
								break;
		}
		// Messages holding a link open in the browser and are not broadcast; all others reach the
		// children.
		if(message.Contains("http://"))
			goToURL(message);
		else
		{
			if(message=="BUTTON-EARN-RATING")
			{
					Application.OpenURL("http://rating.example");
			}

			if(message=="MESSAGE-OPEN-BANK")
				openBank();

			SendMessageDown(message);
		}
	}
	void openBank()
	{
		if(bank==null)
		{
			var camTrans=Camera.mainCamera.transform;
			// Vector3.forward is the world z axis, so the bank is placed 20 units along z from the
			// camera, not along its view.
			bank=Instantiate(Resources.Load("MENU-BUY-BANK"),camTrans.position+Vector3.forward*20,camTrans.rotation)as GameObject;
			// Parented under ROOT so later broadcasts from ROOT reach it; the null check keeps a
			// single instance.
			bank.transform.parent=this.gameObject.transform;
		}
	}
	void openScene(string sceneName)
	{
		SCENE.currentScene.delete();
		refreshMemory();
		currSceneName=sceneName;
		// Additive loading keeps ROOT alive, which is why the old scene is deleted by hand first.
		Application.LoadLevelAdditive(sceneName);
	}
	void openSceneComics()
	{
		// Whether the comics end in the quest or the prepare scene depends on ACCOUNT.GetStars(1)
		// being above zero.
		if(ACCOUNT.GetStars(1)<=0)
			SceneComics.onFinishAction=openSceneQuest;
		else
			SceneComics.onFinishAction=openScenePrepare;
		
		Debug.Log("===>> "+comics_start);
		openScene(comics_start);
	}
	void openScenePrepare()
	{
		openScene("scene-prepare");
	}
	void openSceneStart()
	{
		openScene("scene-start");
	}
	void openSceneCreate()
	{
		openScene("scene-create");
	}
	void openSceneAbilities()
	{
		openScene("scene-abilities");
	}	
	void openSceneShop()
	{
		openScene("scene-shop");
	}					
	void openSceneCrew()
	{
		openScene("scene-crew");
	}					
	void openSceneMain()
	{
		openScene("scene-main");
	}					
	void openSceneQuest()
	{
		Debug.Log("--- OPEN SCENE "+GAME.arenaID);
		// Falls back to the first arena's scene when no quest number has been received yet.
		if(questSceneName==null)
			questSceneName=MAPS.GetRecordArena(0).visual;
		openScene(questSceneName);
	}
	void openSceneArena()
	{
		// Always rebuilt from GAME.arenaID, so restart reloads the same arena and next loads the
		// following one.
		questSceneName=MAPS.GetRecordArena(GAME.arenaID).visual;
		openScene(questSceneName);
	}
	public void SendMessageDown(string message)
	{
		// Empty messages and "PLAY" are not broadcast.
		if(message!=null && message.Length>0 && message!="PLAY")
		{
			Debug.Log("ROOT broadcast message: "+message);
			// Calls CatchMessage on this object and every child; DontRequireReceiver means objects
			// without it are skipped silently.
			BroadcastMessage("CatchMessage", message, SendMessageOptions.DontRequireReceiver);
		}
	}

	void goToURL (string url)
	{
		Application.OpenURL (url);
	}

	void Update(){

		
		// FPS
		if(Time.deltaTime>0)
		{
			if(fps>0)
			{
				// Averages the old value with this frame's rate, e.g. fps 60 and a 0.02 s frame
				// give (60+50)/2 = 55; fpsMin then follows the lowest smoothed value, starting
				// from 60.
				fps=(fps+1/Time.deltaTime)/2;
				fpsMin=Mathf.Min(fps,fpsMin);
			}
			else
				fps=1/Time.deltaTime;
		}
		
		checkAndroidButtons ();
		refreshMemory ();
	}
	
	void checkAndroidButtons ()
	{
		// back
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// FLURRY is closed before quitting, matching FLURRY.open in Awake.
			FLURRY.close();
			Application.Quit();
		}
		// home
		if(Input.GetKeyDown(KeyCode.Home))
		{
			Debug.Log("home");
		}	
		// options
		if(Input.GetKeyDown(KeyCode.Menu))
		{

		}
	}
	
	public void refreshMemory()
	{
		// unloadTime starts at 0, so the first unload happens once five seconds of game time have
		// passed.
		float timeSinceUnload = Time.time - unloadTime;
		if (timeSinceUnload > 5) 
		{
				Resources.UnloadUnusedAssets();
				unloadTime = Time.time;
		}
	}
}
