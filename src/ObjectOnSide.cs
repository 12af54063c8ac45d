/*
 * Pins the object to the chosen screen edges: each alignment sets local x or y to plus or minus
 * half the screen size converted with screenToWorldX, and NONE leaves that axis as it is. Start
 * applies it once and Update_This applies it again.
 */
using UnityEngine;

public class ObjectOnSide : TouchObject {
	public enum AlignX {NONE, LEFT, RIGHT}
	public enum AlignY {NONE, BOTTOM, TOP}
	public AlignX alignX;
	public AlignY alignY;

	private float screen2World (float xy)
	{
		return screenToWorldX(xy);
	}

	/*
	 * start
	 * 
	 */

	void Start ()
	{
		Update_This();
	}
	
	/*
	 * update
	 * 
	 */

	protected override void Update_This ()
	{
		float screen_width = screen2World(Screen.width/2f);
		float screen_height = screen2World(Screen.height/2f);

		Vector3 v = transform.localPosition;
		switch (alignX)
		{
			case AlignX.LEFT : v.x = -screen_width; break;
			case AlignX.RIGHT : v.x = screen_width; break;
		}
		switch (alignY)
		{
			case AlignY.BOTTOM : v.y = -screen_height; break;
			case AlignY.TOP : v.y = screen_height; break;
		}
		transform.localPosition = v;
	}
}
