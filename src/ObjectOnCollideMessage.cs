/*
 * On each collision, unless the other collider's name is in ignoredNames, logs that name and sends
 * onCollisionMessage through SendMessage to this object's components.
 */
using UnityEngine;

public class ObjectOnCollideMessage : ObjBase
{
	public string onCollisionMessage;
	public string[] ignoredNames;
	void OnCollisionEnter(Collision collision)
	{
		if (onCollisionMessage != null)
		{
			bool ok = true;
			for (int i=0; ignoredNames != null && i<ignoredNames.Length; i++)
			{
				if (ignoredNames[i] == collision.collider.name)
				{
					ok = false;
				}
			}
			if (ok)
			{
				Debug.Log(collision.collider.name);
				SendMessage(onCollisionMessage);
			}
		}
	}
}
