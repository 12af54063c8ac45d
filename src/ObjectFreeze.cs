/*
 * On messageToStart, freezes every TouchObject component on this object. After that it pins the
 * transform each frame to where it was at that moment, undoing any later movement.
 */
using UnityEngine;

public class ObjectFreeze : ObjBase 
{
	public string messageToStart;
	
	private bool isFrozen;
	private Vector3 posFrozen = Vector3.zero;
	
	private void Update()
	{
		if (isFrozen) transform.position = posFrozen;
	}
	
	private void freezeAll()
	{
		print("++++++" + name + " frozen");
		TouchObject[] objects = GetComponents<TouchObject>();
		if (objects != null)
		{
			for (int f = 0; f < objects.Length; f++)
			{
				objects[f].freeze();
			}
		}
		// The position is captured after the components are frozen.
		posFrozen = transform.position;
		isFrozen = true;
	}
	
	protected override void CatchMessage(string message)
	{
		if (messageToStart != null && messageToStart.Length > 0 && messageToStart == message)
		{
			freezeAll();
		}
	}
}
