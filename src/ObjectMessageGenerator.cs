/*
 * While running, sends messageToThrow through SendMessage at random intervals between minDelay and
 * maxDelay. Each tap or messageToStart toggles running on or off.
 */
using System;
using UnityEngine;

public class ObjectMessageGenerator : TouchObject 
{
	public string messageToStart;
	public bool startOnAwake;
	public string messageToThrow;
	public float minDelay = 1f;
	public float maxDelay = 2f;
	
	private bool isPlaying;
	private float lastTime;
	private float randomDelta;
	
	private void Awake()
	{
		if (startOnAwake) activate();
	}
	
	private void activate()
	{
		// Toggles, so a second trigger stops the generator. Starting it draws a fresh delay
		// measured from now.
		isPlaying = !isPlaying;
		if (isPlaying)
		{
			lastTime = Time.time;
			randomDelta = UnityEngine.Random.Range(minDelay, maxDelay);
		}
	}
	
	protected override void Update_This()
	{
		if (isPlaying)
		{
			float dt = Time.time - lastTime;
			if (dt >= randomDelta)
			{
				SendMessage(messageToThrow);
				
				randomDelta = UnityEngine.Random.Range(minDelay, maxDelay);
				lastTime = Time.time;
			}
		}
	}
	
	protected override void CatchMessage(string message)
	{
		if (message != null && message.Length > 0 && message == messageToStart)
		{
			activate();
		}
	}
	
	protected override void onTapAction()
	{
		activate();
	}
}
