/*
 * Sends okMessage once when this object is close enough to every other ObjectPart with the same
 * partKey. Start collects the partners' transforms, leaving out itself. Update takes the largest x
 * and y distances to them and, when both are within okDXY, sends okMessage and clears it.
 */
using UnityEngine;
using System.Collections;

public class ObjectPart : ObjBase {

	public string okMessage;
	public string partKey = "PART-KEY";
	public Vector2 okDXY = Vector2.zero;

	private ArrayList parts;

	/*
	 * start
	 * 
	 */

	void Start ()
	{
		// A negative limit becomes 100000, which in effect stops checking that axis.
		if (okDXY.x < 0f) {okDXY.x = 100000f;}
		if (okDXY.y < 0f) {okDXY.y = 100000f;}
		
		if (okMessage != null && okMessage.Length > 0)
		{
			ObjectPart[] parts = FindObjectsOfType(typeof(ObjectPart)) as ObjectPart[];
			if (parts != null)
			{
				for (int i=0; i<parts.Length; i++)
				{
					ObjectPart part = parts[i];
					if (part != null)
					{
						if (part.partKey == partKey)
						{
							if (part.gameObject.GetInstanceID() != gameObject.GetInstanceID())
							{
								if (this.parts == null)
								{
									this.parts = new ArrayList();
								}
								this.parts.Add(part.transform);
							}
						}
					}
				}
			}
		}
	}
	
	/*
	 * update
	 * 
	 */
	
	void Update () {
		Vector3 v = transform.position;
		Vector2 vrange = Vector2.zero;

		if (okMessage != null && okMessage.Length > 0)
		{	
			if (parts != null)
			{
				for (int i=0; i<parts.Count; i++)
				{
					Transform trans = (Transform)parts[i];
					Vector3 v2 = trans.position;
					vrange.x = Mathf.Max(
						vrange.x,
						Mathf.Abs(v.x - v2.x)
					);
					vrange.y = Mathf.Max(
						vrange.y,
						Mathf.Abs(v.y - v2.y)
					);
				}
			}
			// With no partners vrange stays zero, so the message fires on the first Update.
			// Example: okDXY (5,5) and a partner 3 away in x and 7 in y give (3,7), so nothing is
			// sent.
			if (vrange.x <= okDXY.x && vrange.y <= okDXY.y)
			{
				SendMessage(okMessage);
				okMessage = null;
			}
		}
	}
}
