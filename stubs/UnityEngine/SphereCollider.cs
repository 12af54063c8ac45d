// Headless stand-in for Unity's SphereCollider: a ball of a radius, tested as the box around it.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override void GetBox(out Vector3 center, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			center = transform.position;
			half = new Vector3(r, r, r);
		}
	}
}
