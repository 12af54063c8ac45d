/*
 * A sprite button that cycles through stateNames on each tap and shows the current name through
 * its SpriteTextureMap2D. The messages onTapMessage plus "-OFF" or "-ON" set the state to 0 or 1.
 */
using UnityEngine;

public class ObjectButtonSprite: TouchObject{
	public string[] stateNames = new string[] {"off", "on"};
	public bool onStartIsOn;
	private int stateNum = 0;
	
	
	private SpriteTextureMap2D spr;
	
	void Awake () {
		spr = (SpriteTextureMap2D) gameObject.GetComponent("SpriteTextureMap2D");
		if(onStartIsOn)
			setState(1);
		else
			setState(0);
	}
	
	protected override void onTapAction(){
		if(this.enabled)
			updateState();
			
	}
	
	private void updateState(){
		setState(stateNum+1);
	}
	
	public void setState(int n){
		stateNum = n;
		// Any index at or past the end wraps to 0, so with the default two names taps go off, on,
		// off.
		if(stateNum>=stateNames.Length){
			stateNum=0;
		}
		spr.setPictureName(stateNames[stateNum]);
	}
			
	/// <summary>
	/// Any state above 0 counts as pressed.
	/// </summary>
	public bool isPressed(){
		bool val = false;
		if(stateNum>0)
			val = true;
		return val;
	}
	
	protected override void CatchMessage( string message ){
		if(message==onTapMessage+"-OFF"){
			setState(0);
		}
		if(message==onTapMessage+"-ON"){
			setState(1);
		}
	}
	
	private void deleteState( GameObject obj ){
		ObjBase.Delete(obj);
	}
}
