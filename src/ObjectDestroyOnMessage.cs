/*
 * Flags the object when a non-empty message equal to messageToDestroy arrives, then deletes it on
 * the next Update rather than inside the handler.
 */
using UnityEngine;

public class ObjectDestroyOnMessage : ObjBase
{
	public string messageToDestroy;
	
	private bool killThis;
	
	//==============================================
	
	// Update is called once per frame
	void Update ()
	{
		if(killThis) {
			Delete(gameObject);
		}
	}
	
	protected override void CatchMessage(string message)
	{
		if(message!=null && message.Length>0 && message==messageToDestroy) {
			killThis = true;
		}
	}
}
