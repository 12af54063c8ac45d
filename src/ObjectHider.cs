/*
 * Shows or hides the object by setting the renderer of it and of every descendant. The GameObjects
 * stay active, so scripts keep running. The three message checks are independent, so if one
 * message matches several fields each effect applies in order.
 */
using UnityEngine;
public class ObjectHider : TouchObject
{
	public bool hideOnAwake;
	public string messageToSwitch;
	public string messageToHide;
	public string messageToUnhide;

	private bool visible = true;

	private void Start()
	{
		if (hideOnAwake)
		{
			visible = false;
			SetVisible(gameObject, visible);
		}
	}

	private void SetVisible(GameObject obj, bool visible)
	{
		if (obj != null)
		{
			if (obj.renderer != null) obj.renderer.enabled = visible;
			for (int i=0; i < obj.transform.GetChildCount(); i++)
			{
				// Recurses depth-first, so the whole subtree takes the same visibility.
				SetVisible(obj.transform.GetChild(i).gameObject, visible);
			}
		}
	}
	
	protected override void CatchMessage(string message)
	{
		if (message != null && message.Length > 0)
		{
			if (message == messageToSwitch) 
			{
				visible = !visible;
				SetVisible(gameObject, visible);
			}
			if (message == messageToHide)
			{
				visible = false;
				SetVisible(gameObject, visible);
			}
			if (message == messageToUnhide)
			{
				visible = true;
				SetVisible(gameObject, visible);
			}
		}
	}
}
