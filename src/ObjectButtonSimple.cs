/*
 * A toggle button that shows a child copy of stateOn or stateOff. Each tap, or a messageToSwitch
 * message, deletes the previous copy and creates the other state's copy, offset from the button by
 * Vector3.back.
 */
using UnityEngine;

public class ObjectButtonSimple : TouchObject{
	public bool setOnOnAwake = true;
	public GameObject stateOn;
	public GameObject stateOff;
	public string messageToSwitch;
	/// <summary>
	/// setOn starts true while no state copy is shown, so the first tap shows stateOff.
	/// </summary>
	private bool setOn = true;
	private GameObject state;
	
	void Start (){
		
	}
	
	public void SetOn(bool setOn){
		Debug.Log("+++++++++++++ "+name+" SetOn: "+setOn);
		this.setOn = setOn;
		if(state != null)
		{
			ObjBase.Delete(state);
		}
		if(setOn && stateOn != null)
		{
			state=Instantiate(stateOn) as GameObject;
		}
		if(!setOn && stateOff != null)
		{
			state=Instantiate(stateOff) as GameObject;
		}
		if(state!=null){
			state.transform.parent = this.transform;
			state.transform.position = transform.position + Vector3.back;
		}
	}
	
	protected override void onTapAction(){
		SetOn(!setOn);
	}
	
	protected override void CatchMessage( string message ){
		if(message == messageToSwitch){
			activateOnTap();
		}
	}
}
