/*
 * Steps the inherited onTapMessage through onTapMessageSet, one entry per tap. After the last
 * entry it clears the message and disables the collider.
 */
using UnityEngine;

public class ObjectMessageSender : TouchObject
{
	public string[] onTapMessageSet;
	
	private int count;

	private void Awake()
	{
		if (onTapMessageSet != null && onTapMessageSet.Length > 0)
		{
			onTapMessage = onTapMessageSet[0];
			// count starts at 1 because Awake already used entry 0. With three entries, taps move
			// to entries 1 and 2, and the third tap clears the message.
			count = 1;
		}
	}
	
	protected override void onTapAction()
	{
		if (onTapMessageSet != null && onTapMessageSet.Length > 0)
		{
			if (count < onTapMessageSet.Length)
			{
				onTapMessage = onTapMessageSet[count];
			}
			else
			{
				onTapMessage = null;
				if (collider != null) collider.enabled = false;
			}
			
			count++;
		}
	}
}
