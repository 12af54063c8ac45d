/*
 * Places itself 10 units up and 10 along negative z from the object tagged HOME, and deletes
 * itself when there is none. A tap opens the upgrade menu for that home's FighterTower.
 */
using UnityEngine;

public class ControlHomeGrade : TouchObject {
	
	private GameObject home = null;
	
	// Use this for initialization
	void Start () {
		home = GameObject.FindGameObjectWithTag( "HOME" );
		if ( home == null ) this.Delete();
		else {
			transform.position = home.transform.position + Vector3.back*10f + Vector3.up*10f;
		}
	}
	
	protected override void onTapAction () {
		PUBLIC.OutMenuHomeUpgrade( home.GetComponent<FighterTower >() );
	}
}
