using UnityEngine;

public class ObjectOnCollideMessage : ObjBase
{
	public string onCollisionMessage;
	public string[] ignoredNames;
	void OnCollisionEnter(Collision collision)
	{
		// Nothing is sent unless ignoredNames has at least one entry.
		if (onCollisionMessage != null && ignoredNames != null && ignoredNames.Length > 0)
		{
			bool ok = true;
			for (int i=0; i<ignoredNames.Length; i++)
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
