// Headless stand-in for Unity's Collider: an axis-aligned world box that the stand-in Physics tests for overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>Colliders this one overlapped at the last physics step.</summary>
		[NonSerialized] internal List<Collider> touching = new List<Collider>();

		/// <summary>World-space centre and half extents (rotation ignored); a point at the object's position here.</summary>
		internal virtual void GetBox(out Vector3 center, out Vector3 half)
		{
			center = transform.position;
			half = Vector3.zero;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 c1, h1, c2, h2;
			GetBox(out c1, out h1);
			other.GetBox(out c2, out h2);
			return Math.Abs(c1.x - c2.x) <= h1.x + h2.x && Math.Abs(c1.y - c2.y) <= h1.y + h2.y
				&& Math.Abs(c1.z - c2.z) <= h1.z + h2.z;
		}
	}
}
