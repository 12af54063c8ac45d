using UnityEngine;


public class MenuZones: ObjBase
{
	public MenuZones ()
	{
	}
	
	/// <summary>
	/// Every QUESTPOINT-tagged object becomes tappable. The index is zero-padded to two digits, so
	/// 7 gives "MESSAGE-SCENE-QUEST-07", which ROOT reads as quest 7.
	/// </summary>
	private void Awake(){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("QUESTPOINT");
		foreach(GameObject obj in objs){
			int idx = PUBLIC.getIndex(obj.name);
			string sIdx = idx.ToString();
			if(idx<10)
				sIdx = "0"+sIdx;
			TouchObject to = obj.AddComponent<TouchObject>();
			to.onTapMessage = "MESSAGE-SCENE-QUEST-"+sIdx;
			// A BoxCollider is added only when the object has no collider.
			if(obj.collider == null)
				obj.AddComponent<BoxCollider>();
		}
	}
}
