// Headless stand-in for Unity's Rigidbody: a body the stand-in Physics moves by its velocity and gravity.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
		FreezeAll = 126
	}

	public enum ForceMode { Force = 0, Impulse = 1 }

	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1 }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public CollisionDetectionMode collisionDetectionMode;
		public Vector3 velocity;

		/// <summary>Radians per second.</summary>
		[NonSerialized] Vector3 angularVelocity;
		[NonSerialized] bool sleeping;

		public void WakeUp() { sleeping = false; }
		/// <summary>A sleeping body has no velocity.</summary>
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		/// <summary>Impulse changes the velocity by force/mass at once; Force acts over this frame.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass * (mode == ForceMode.Impulse ? 1f : Time.deltaTime);
			sleeping = false;
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque / mass * Time.deltaTime;
			sleeping = false;
		}

		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }

		/// <summary>One physics step: gravity and drag change the velocity, then the body moves; frozen axes stay still.</summary>
		internal void Move(float dt, Vector3 gravity)
		{
			if (sleeping) return;
			if (useGravity) velocity += gravity * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			velocity = Free(velocity, RigidbodyConstraints.FreezePositionX);
			angularVelocity = Free(angularVelocity, RigidbodyConstraints.FreezeRotationX);
			transform.position += velocity * dt;
			float turn = angularVelocity.magnitude * dt;
			if (turn > 0f) transform.rotation = Quaternion.AngleAxis(turn * 180f / Mathf.PI, angularVelocity) * transform.rotation;
		}

		/// <summary>Zeroes the components whose flag (x, then y, z at the next two bits) is set.</summary>
		Vector3 Free(Vector3 v, RigidbodyConstraints x)
		{
			int f = (int)x;
			if ((constraints & x) != 0) v.x = 0f;
			if (((int)constraints & (f << 1)) != 0) v.y = 0f;
			if (((int)constraints & (f << 2)) != 0) v.z = 0f;
			return v;
		}
	}
}
