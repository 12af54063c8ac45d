// Headless stand-in for Unity's Joint: holds the connected body where it was, relative to this object.
using System;

namespace UnityEngine
{
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 axis = Vector3.right;

		[NonSerialized] Rigidbody heldBody;
		[NonSerialized] Vector3 offset;

		/// <summary>Notes the connected body's offset when it is newly connected.</summary>
		internal void Link()
		{
			if (connectedBody == null || ReferenceEquals(connectedBody, heldBody)) return;
			heldBody = connectedBody;
			offset = connectedBody.transform.position - transform.position;
		}

		/// <summary>Puts the connected body back at its offset and stops it.</summary>
		internal void Hold()
		{
			if (connectedBody == null || !ReferenceEquals(connectedBody, heldBody)) return;
			connectedBody.transform.position = transform.position + offset;
			connectedBody.velocity = Vector3.zero;
		}
	}
}
