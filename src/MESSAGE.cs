/*
 * Shows a global message popup. It instantiates the MESSAGE-FORM resource under ObjBase.ROOT, sets
 * its bg-black sprite to half transparency, and writes and aligns the text. It then adds a
 * component that destroys the popup once the BUTTON-CLOSE message arrives.
 */
using UnityEngine;
using System;

public class MESSAGE {
    public const String GAME_SUCCESS = "GAME_SUCCESS";
	public const String GAME_FAIL = "GAME_FAIL";
	
	public static void OutGlobal(String message) {
        OutGlobal(message, FONT.Align.CENTER);
	}
	
	public static void OutGlobal(String message, FONT.Align align) {
		// The popup is spawned 20 units along Vector3.back from ROOT, with ROOT's rotation, and
		// then parented to ROOT.
		GameObject obj = GameObject.Instantiate(Resources.Load("MESSAGE-FORM"),
												ObjBase.ROOT.transform.position + Vector3.back * 20,
                                                ObjBase.ROOT.transform.rotation) as GameObject;
        obj.transform.parent = ObjBase.ROOT.transform;

		GameObject bg = findObject(obj, "bg-black");
		Sprite2D bgs2D = bg.GetComponent<Sprite2D>();
		Color color = bgs2D.renderer.material.color;
		color.a = 0.5f;
		bgs2D.renderer.material.color = color;
		
		ObjectText txt = findObject(obj, "text").GetComponent<ObjectText>();
		txt.setTextAll(message);
		txt.setAlign(align);
		txt.redraw();
		
		ObjectDestroyOnMessage destroyer = obj.AddComponent<ObjectDestroyOnMessage>();
		destroyer.messageToDestroy = "BUTTON-CLOSE";
	}
	
	/// <summary>
	/// Scans direct children only and returns the last match, or null if none match. Callers use
	/// the result directly, so the prefab needs "bg-black" and "text" children.
	/// </summary>
	private static GameObject findObject(GameObject objParent, String objName) {
		GameObject result = null;
	
		for(int i = 0; i < objParent.transform.GetChildCount(); i++) {
			Transform child = objParent.transform.GetChild(i);
			if(child.name == objName) {
				result = child.gameObject;
			}
		}
		
		return result;
	}
}
