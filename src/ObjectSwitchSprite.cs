/*
 * Cycles this object's sprite through its original picture and the names in nameList, one step
 * each time switchMessage arrives.
 */
using System;
using UnityEngine;

public class ObjectSwitchSprite : TouchObject{
	public string switchMessage;
	public string[] nameList;
	int n;

	void Start(){
		SpriteTextureMap2D currMap = this.gameObject.GetComponent<SpriteTextureMap2D>();
		// Index 0 holds the current picture and missing ".png" suffixes are added, so {"a"}
		// becomes {current, "a.png"}.
		string[] newList = new string[nameList.Length+1];
		newList[0] = currMap.getPictureName();
		for(int i=0; i<nameList.Length; i++){
			string pic = nameList[i];
			if (!pic.Contains(".png")){
				pic = pic + ".png";
			}
			newList[i+1] = pic;
		}
		nameList = newList;
	}
	void switchSprite(){
		n++;
		// Wraps to 0 after the last entry.
		if (n>=nameList.Length) n=0;
		SpriteTextureMap2D map = this.gameObject.GetComponent<SpriteTextureMap2D>();
		map.setPictureName(nameList[n]);
	}
	override protected void CatchMessage(string message){
		if (message == switchMessage){
			switchSprite();
		}
	}
}
