/*
 * Fades the whole object with iTween between alfaFrom and alfaTo. Each startFade flips the target,
 * so successive taps alternate direction. Completion can chain another fade with loop or
 * fadeFrondAndBack.
 */
using UnityEngine;
public class ObjectFadeUpDown : TouchObject 
{
	public string messageToStart;
	
	public float fadeTime = 1f;
	public float alfaFrom = 0f;
	public float alfaTo = 1f;
	public bool fadeFrondAndBack;
	public bool loop;
	public float loopDelay;

	public bool startFromAwake;

	private float alfaCurrent;
	
	private void Start()
	{
		iTween.FadeTo (gameObject, alfaFrom, 0f);
		alfaCurrent = alfaFrom;
		if (startFromAwake) startFade();
	}

	private void startFade(float delay = 0f)
	{
		// Flips the target: from alfaFrom it heads to alfaTo, and from any other value back to
		// alfaFrom.
		if (alfaCurrent != alfaFrom) alfaCurrent = alfaFrom;
		else alfaCurrent = alfaTo;
		
		iTween.FadeTo (gameObject, ObjBase.Hash("alpha", alfaCurrent, "time", fadeTime, "delay", delay,
		                                        "easetype", "linear", 
		                                        "oncompletetarget", gameObject, "oncomplete", "onFadeComplete"));		
	}

	private void onFadeComplete()
	{
		// loop keeps alternating after loopDelay. fadeFrondAndBack returns once to alfaFrom after
		// reaching alfaTo, then stops.
		if (loop)
		{
			startFade(loopDelay);
		}
		else if (fadeFrondAndBack)
		{
			if (alfaCurrent != alfaFrom)
				startFade();
		}
	}
	
	protected override void onTapAction()
	{
		startFade();
	}	
	
	protected override void CatchMessage(string message)
	{
		if (message == messageToStart)
		{
			// Routes the message through the base tap handling instead of calling startFade
			// directly.
			activateOnTap();
		}
	}
}
