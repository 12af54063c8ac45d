using UnityEngine;
using System;

/// <summary>
/// Base of every tappable script. Each frame it checks which touch points (or the mouse while its
/// button is down) fall on the object's enabled collider; a touch that begins on it is a tap.
/// Subclasses put their own per-frame work in Update_This, since Update belongs to this class.
/// </summary>
public class TouchObject : ObjBase {
	public static readonly Vector2 NULL_VECTOR2 = new Vector2(-100000f, -100000f);
	
	public string onTapMessage;
	public bool onTapMessageOn = true;
	public Action onTapActionExtern;
	public AudioClip audioAction;
	
	private int lastTouchCount = 0;
	
	/// <summary>
	/// A frozen object skips all of it, Update_This too, until unfrozen.
	/// </summary>
	protected void Update () {
		Vector2[] points = getTouchPointList();
		int lastCount = lastTouchCount;
		lastTouchCount = points.Length;
		if(frozen)
			return;
		if(isTouched(points)){
			// A tap is a touch that begins on the object: more fingers down than last frame.
			if(points.Length>lastCount){
				if(onTapMessageOn)
					SendMessage(onTapMessage);
				activateOnTap();
				// The tap may have deleted this object.
				if(this==null)
					return;
			}
			onTouchAction();
		}
		if(points.Length>0)
			onGlobalTouchAction();
		Update_This();
	}
	
	/// <summary>
	/// Runs what a tap does, without the message: the outside action, the object's own action and its
	/// sound.
	/// </summary>
	public void activateOnTap(){
		if(onTapActionExtern!=null)
			onTapActionExtern();
		onTapAction();
		if(audioAction!=null)
			playAudio(audioAction);
	}
	
	protected virtual void onTapAction(){
	}
	
	protected virtual void onTouchAction(){
	}
	
	protected virtual void onGlobalTouchAction(){
	}
	
	protected virtual void Update_This(){
	}
	
	/// <summary>
	/// A frozen object, or one whose collider is missing or off, is never touched.
	/// </summary>
	private bool isTouched(Vector2[] points){
		if(frozen || collider==null || !collider.enabled)
			return false;
		foreach(Vector2 p in points){
			if(PointInRange(new Vector3(p.x,p.y,transform.position.z)))
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// True when a TouchObject with this instance id, or on the GameObject with this id, is touched
	/// now. It reads Input directly, so the answer does not depend on which script updates first.
	/// </summary>
	public static bool isTouchID( int id ){
		Vector2[] points = getTouchPointList();
		if(points.Length==0)
			return false;
		TouchObject[] objects = FindObjectsOfType(typeof(TouchObject)) as TouchObject[];
		foreach(TouchObject to in objects){
			if((to.GetInstanceID()==id || to.gameObject.GetInstanceID()==id) && to.enabled && to.isTouched(points))
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Screen pixels to world units (a length, or an offset from the screen centre).
	/// </summary>
	public static float screenToWorldX( float px ){
		return px*2f*Camera.main.orthographicSize/Screen.height;
	}
	
	public static float screenToWorldY( float px ){
		return px*2f*Camera.main.orthographicSize/Screen.height;
	}
	
	/// <summary>
	/// World points of the current touches, or of the mouse while its button is down; empty when none.
	/// </summary>
	public static Vector2[] getTouchPointList(){
		Vector2[] points;
		if(Input.touchCount>0){
			points = new Vector2[Input.touchCount];
			for(int i=0;i<points.Length;i++)
				points[i] = screenToWorld(Input.GetTouch(i).position);
		}else if(Input.GetMouseButton(0)){
			points = new Vector2[1]{screenToWorld(Input.mousePosition)};
		}else{
			points = new Vector2[0];
		}
		return points;
	}
	
	private static Vector2 lastTouchPoint = NULL_VECTOR2;
	
	/// <summary>
	/// The first touch point now, or once no finger is down the last one, as a phone's last touch
	/// position stays; NULL_VECTOR2 before any touch.
	/// </summary>
	public static Vector2 getTouchPoint(){
		Vector2[] points = getTouchPointList();
		if(points.Length>0)
			lastTouchPoint = points[0];
		return lastTouchPoint;
	}
	
	private static Vector2 screenToWorld( Vector3 screenPos ){
		return Camera.main.ScreenToWorldPoint(screenPos);
	}
}
