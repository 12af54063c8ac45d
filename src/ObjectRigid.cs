/*
 * Spins the rigidbody about z with torqueForce when touched, at most once per delayAnimation.
 * Update_This counts time up to that cap, and a touch acts only when the cap is reached, then
 * restarts the count.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class ObjectRigid : TouchObject {

	public float torqueForce = 10f;
	public float delayAnimation;

	private float dTime;

	protected override void onTouchAction ()
	{
		if (dTime >= delayAnimation)
		{
			rigidbody.AddTorque(0f, 0f, torqueForce);
			dTime = 0f;
			print ("rigid torqued");
		}
	}

	protected override void Update_This ()
	{
		dTime = Mathf.Min(dTime + Time.deltaTime, delayAnimation);
	}
}
