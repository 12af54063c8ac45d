/*
 * On its first Update the object starts two linear iTween tweens: a fade to transparent over 80
 * percent of time and a move by target over time. The completion callback sets toKill, and the
 * next Update calls Delete.
 */
using UnityEngine;

public class ObjectOutFly : ObjBase {

	private bool toKill;
	private bool started;

	public Vector3 target = new Vector3(50f, 200f, 0f);
	public float time = 1f;

	void Go()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", time*0.8f, "easetype", "linear"));	
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + target, "time", time, 
		                                      "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "onComplete"));	
	}

	void onComplete ()
	{
		toKill = true;
	}

	void Update()
	{
		if (toKill)
		{
			Delete();
		}
		else if (!started)
		{
			Go ();
			started = true;
		}
	}
}
