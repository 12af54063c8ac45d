/*
 * Deletes the object through the inherited delete when it is tapped.
 */
using UnityEngine;

public class ObjectKillOnTouch : TouchObject
{
	protected override void onTapAction()
	{
		delete();
	}
}
