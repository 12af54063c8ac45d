/*
 * Reparents this object under the first object named connectToName when a message equal to a
 * non-empty messageToConnect arrives.
 */
using UnityEngine;

public class ObjectConnectTo : ObjBase
{
	public string messageToConnect;
	public string connectToName;
	
	void connectTo()
	{
		GameObject mainObj = GameObject.Find(connectToName);
		if(mainObj!=null) {
			transform.parent = mainObj.transform;
		}
	}
	
	protected override void CatchMessage(string message)
	{
		if(messageToConnect!=null && messageToConnect.Length>0 && messageToConnect==message) {
			connectTo();
		}
	}
}
