/*
 * Shows one child object loaded from Resources by state name, beginning with baseStateName after
 * replacing any existing first child. A message that matches an entry in stateSwitchMessages swaps
 * in the state at the same index of stateNames. After stateDuration seconds in any other state,
 * Update reverts to the base state.
 */
using UnityEngine;

public class ObjectStates : ObjBase{
	public string baseStateName;
	public string[] stateNames;
	public string[] stateSwitchMessages;
	public float stateDuration = 1;
	GameObject state;
	string currentStateName;
	float dTime=0;
	void Start(){
		if (this.transform.childCount > 0){
			state = this.transform.GetChild(0).gameObject;
		}
		if (state != null){
			deleteState(state);
		}
		state = getState(baseStateName);
		currentStateName = baseStateName;
	}
	void Update(){
		dTime += Time.deltaTime;
		if (currentStateName != baseStateName && dTime >= stateDuration){
			updateState(baseStateName);
		}
	}
	override protected void CatchMessage(string message){
		string stateName = null;
		// stateNames must be at least as long as stateSwitchMessages. If messages repeat, the last
		// match wins.
		for(int i=0; i<stateSwitchMessages.Length; i++){
			if (stateSwitchMessages[i] == message){
				stateName = stateNames[i];
			}
		}
		if (stateName != null){
			updateState(stateName);
		}
	}
	void updateState(string stateName){
		deleteState(state);
		state = getState(stateName);
		currentStateName = stateName;
		// Restarting the timer makes the revert count from this switch.
		dTime = 0;
	}
	GameObject getState(string stateName){
		GameObject obj = null;
		// If nothing loads, state stays null and no child is shown.
		GameObject prefab = Resources.Load(stateName) as GameObject;
		if (prefab != null){
			obj = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
			obj.transform.parent = this.gameObject.transform;
		}
		return obj;
	}
	void deleteState(GameObject obj){
		Delete(obj);
	}
}
