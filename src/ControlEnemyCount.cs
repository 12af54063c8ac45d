/*
 * At start, writes the account's total enemy kills into the attached ObjectText once; it is not
 * refreshed later.
 */
using UnityEngine;

public class ControlEnemyCount : ObjBase {
	
	// Use this for initialization
	void Start () {
		ObjectText ot = GetComponent<ObjectText>();
		ot.setTextAll( ACCOUNT.GetEnemyCount().ToString() );
		ot.redraw();
	}
}
