/*
 * Fades the renderer's material alpha between alphaMin and alphaMax. A full 0 to 1 sweep takes
 * fadeTime, and the fade starts on a tap, a matching message or Awake. The direction is kept in da
 * as +1, -1 or 0. At a limit it sends messageFadeFinish or messageRiseFinish, then stops, or
 * reverses when loop is set. init runs once, guarded by started, and captures the starting alpha,
 * forced to alphaMin when fadeUpFirst is set.
 */
using UnityEngine;
public class ObjectFade : TouchObject 
{
	public string messageToStart;

	public string messageFadeFinish;
	public string messageRiseFinish;
	
	public float fadeTime = 1f;
	public float alphaMin = 0f;
	public float alphaMax = 1f;

	public bool fadeUpFirst;
	public bool oneWay;
	public bool loop;
	public bool startFromAwake;
	
	/// <summary>
	/// While false, Update_This does nothing even if da is non-zero.
	/// </summary>
	private bool isOn = true;
	private float da;
	private float alpha = -1f;
	
	private bool started;
	
	private void Awake()
	{
		init();
		if (startFromAwake) startFade();
	}
	
	private void init()
	{
		if (!started)
		{
			Color c = renderer.material.color;
			if (fadeUpFirst) c.a = alphaMin;
			alpha = c.a;
			renderer.material.color = c;
			started = true;
		}
	}
	
	protected override void Update_This()
	{
		if (da != 0f && isOn)
		{
			Color c = renderer.material.color;
			// da is ±1, so one full 0→1 sweep takes fadeTime seconds. Alpha is clamped to
			// alphaMin..alphaMax.
			c.a = Mathf.Min(alphaMax, Mathf.Max(alphaMin, c.a + da*Time.deltaTime/fadeTime));
			alpha = c.a;
			renderer.material.color = c;
			
			if (da < 0f && c.a <= alphaMin)
			{
				if (messageFadeFinish != null) SendMessage(messageFadeFinish);
				if (!loop) { da = 0f; isOn = false; }
				else da = -da;
			}
			if (da > 0f && c.a >= alphaMax)
			{
				if (messageRiseFinish != null) SendMessage(messageRiseFinish);
				if (!loop) { da = 0f; isOn = false; }
				else da = -da;
			}
		}
	}
	
	public void fadeDown()
	{
		// fadeDown always jumps to alphaMax first, so a fade down restarts from full.
		setAlpha(alphaMax);
		alpha = alphaMax;
		if (!started) init();
		if (alpha > alphaMin) 
		{
			da = -1f;
			isOn = true;
		}
	}
	
	public void fadeUp()
	{
		if (!started) init();
		if (alpha < alphaMax) 
		{
			da = 1f;	
			isOn = true;
		}
	}
	
	public void startFade()
	{
		if (!started) init();
		// A call is ignored while a fade is running (da non-zero). With oneWay the cached alpha is
		// reset, so each start fades in the same direction.
		if (da == 0)
		{
			if (oneWay) alpha = (fadeUpFirst)? alphaMin: alphaMax;
			if (alpha > alphaMin) fadeDown();
			else fadeUp();
		}
	}
	
	public void setAlpha(float a)
	{
		if (!started) init();
		alpha = a;
		Color c = renderer.material.color;
		c.a = a;
		renderer.material.color = c;
	}

	public float getAlpha()
	{
		// Reads the material directly, so the value can differ from the cached alpha field.
		return renderer.material.color.a;
	}
	
	protected override void onTapAction()
	{
		startFade();
	}	
	protected override void CatchMessage(string message)
	{
		if (message != null && message.Length > 0 && message == messageToStart)
		{
			startFade();
		}
	}
}
