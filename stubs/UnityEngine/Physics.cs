// Headless stand-in for Unity's Physics: no physics engine; bodies move by velocity and gravity,
// joints hold their bodies, and contacts are boxes that start to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static List<Collider> lastLive = new List<Collider>();

		/// <summary>Hits the nearest enabled collider whose box holds the ray's x, y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider))) {
				if (!c.enabled) continue;
				Vector3 center, half;
				c.GetBox(out center, out half);
				if (System.Math.Abs(ray.origin.x - center.x) > half.x || System.Math.Abs(ray.origin.y - center.y) > half.y) continue;
				Vector3 d = center - ray.origin;
				float along = d.x * ray.direction.x + d.y * ray.direction.y + d.z * ray.direction.z;
				if (along < best) { best = along; hitInfo.hitCollider = c; }
			}
			return hitInfo.hitCollider != null;
		}

		/// <summary>One frame, called by Engine.Step after the scripts and component ticks.</summary>
		internal static void Step(float dt)
		{
			Joint[] joints = (Joint[])Object.FindObjectsOfType(typeof(Joint));
			foreach (Joint j in joints) j.Link();
			foreach (Rigidbody rb in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody))) rb.Move(dt, gravity);
			// Repeated so a chain of joints settles in one step.
			for (int pass = 0; pass < joints.Length; pass++)
				foreach (Joint j in joints) j.Hold();

			List<Collider> live = new List<Collider>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider))) if (c.enabled) live.Add(c);
			// A collider that left the step forgets its contacts, so it enters again when back.
			HashSet<Collider> liveSet = new HashSet<Collider>(live);
			foreach (Collider c in lastLive) if (!liveSet.Contains(c)) c.touching.Clear();
			lastLive = live;
			// Only pairs with a body on one side can touch, so a collider without one is paired with the bodies.
			List<Collider> bodied = live.FindAll(c => c.GetComponent<Rigidbody>() != null);
			HashSet<Collider> bodiedSet = new HashSet<Collider>(bodied);
			List<Collider[]> started = new List<Collider[]>();
			foreach (Collider a in live) {
				List<Collider> now = new List<Collider>();
				foreach (Collider b in bodiedSet.Contains(a) ? live : bodied)
					if (!ReferenceEquals(a, b) && a.Overlaps(b)) {
						now.Add(b);
						if (!a.touching.Contains(b) && a.GetInstanceID() < b.GetInstanceID()) started.Add(new Collider[] { a, b });
					}
				a.touching = now;
			}
			foreach (Collider[] pair in started) {
				if (pair[0].isTrigger || pair[1].isTrigger) {
					pair[0].gameObject.SendMessageToScripts("OnTriggerEnter", pair[1]);
					pair[1].gameObject.SendMessageToScripts("OnTriggerEnter", pair[0]);
				} else {
					pair[0].gameObject.SendMessageToScripts("OnCollisionEnter", new Collision(pair[1]));
					pair[1].gameObject.SendMessageToScripts("OnCollisionEnter", new Collision(pair[0]));
				}
			}
		}
	}
}
