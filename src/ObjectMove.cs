/*
 * Moves the object in a straight line from moveFrom to moveTo over moveTime, starting in Awake.
 * Along the way it interpolates a uniform scale factor from scaleFrom to scaleTo. At the end of
 * each pass it stops, restarts from moveFrom (loop), or swaps the endpoints and scales and mirrors
 * itself to travel back (frontAndBack).
 */
using UnityEngine;

public class ObjectMove : ObjBase
{
	private bool onMove;
	private float startTime;
	public string startMessage;
	public Vector2 moveFrom = new Vector2(-1f, 0f);
	public Vector2 moveTo = new Vector2(1f, 0f);
	public float scaleFrom = 1f;
	public float scaleTo = 1f;
	public float moveTime = 1f;
	public bool loop = true;
	public bool frontAndBack;
	public float startPhase = -1f;

	/// <summary>
	/// Base scale that carries the signs; frontAndBack flips one axis of it at each reversal so the
	/// object faces its new direction.
	/// </summary>
	private Vector3 scl = Vector3.one;
	private void Awake()
	{
		moveStart ();
		Debug.DrawLine((Vector3)moveFrom, (Vector3)moveTo, Color.red, 10f);
	}

	/*
	 * start!!!
	 * 
	 */

	void moveStart()
	{
		// A negative startPhase backdates the start by a random amount within one moveTime.
		// Otherwise it backdates by that fraction of moveTime, so 0.5 starts halfway along.
		if (startPhase < 0f)
		{
			startTime = Time.time - Random.Range(moveTime, 0f);
		}
		else
		{
			startTime = Time.time - startPhase * moveTime;
		}
		onMove = true;
	}

	/*
	 * update
	 * 
	 */
	
	void Update () {
		if (onMove) {
			float dtime = Time.time - startTime;
			// Example: moveFrom (-1,0), moveTo (1,0), moveTime 1 and dtime 0.25 give x = -1 +
			// 2*0.25 = -0.5.
			float x = moveFrom.x + (moveTo.x - moveFrom.x) * dtime / moveTime;
			float y = moveFrom.y + (moveTo.y - moveFrom.y) * dtime / moveTime;
			transform.localPosition = new Vector3(x, y, transform.localPosition.z);
			
			float scl = scaleFrom + (scaleTo-scaleFrom) * dtime/moveTime;
			transform.localScale = this.scl * scl;
			
			if (dtime > moveTime)
			{
				onMove = false;
				if (loop || frontAndBack)
				{
					startTime = Time.time;
					onMove = true;
				}
				if (frontAndBack)
				{
					onMove = true;
					Vector3 mt = (Vector3)moveTo;
					moveTo = moveFrom;
					moveFrom = (Vector2)mt;
					float st = scaleTo;
					scaleTo = scaleFrom;
					scaleFrom = st;
					// The main axis of travel decides which sign flips: horizontal travel mirrors
					// x, otherwise y flips, and the other axis is reset to 1.
					if (Mathf.Abs(moveTo.x - moveFrom.x) > Mathf.Abs(moveTo.y - moveFrom.y))
					{
						this.scl = new Vector3(-this.scl.x, 1f, 1f);
					}
					else
					{
						this.scl = new Vector3(1f, -this.scl.y, 1f);
					}
				}
			}
		}
	}
}
