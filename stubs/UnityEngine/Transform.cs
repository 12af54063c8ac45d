// Headless stand-in for Unity's Transform: position, rotation and scale in a parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = Unit(value); } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.ToWorld(localPos); }
			set { localPos = parentT == null ? value : parentT.ToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = Unit(parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value); }
		}

		/// <summary>The engine keeps rotations of unit length.</summary>
		static Quaternion Unit(Quaternion q)
		{
			float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		/// <summary>Product of the local scales up the hierarchy.</summary>
		internal Vector3 lossyScale { get { return parentT == null ? localScl : Scale(parentT.lossyScale, localScl); } }

		/// <summary>A point in this transform's local space, in world space.</summary>
		Vector3 ToWorld(Vector3 p)
		{
			Vector3 q = localRot * Scale(localScl, p) + localPos;
			return parentT == null ? q : parentT.ToWorld(q);
		}

		Vector3 ToLocal(Vector3 world)
		{
			Vector3 p = (parentT == null ? world : parentT.ToLocal(world)) - localPos;
			p = Quaternion.Inverse(localRot) * p;
			return new Vector3(Divide(p.x, localScl.x), Divide(p.y, localScl.y), Divide(p.z, localScl.z));
		}

		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>Setting keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				localScale = value == null ? s : new Vector3(Divide(s.x, value.lossyScale.x), Divide(s.y, value.lossyScale.y), Divide(s.z, value.lossyScale.z));
				Engine.AwakeTree(gameObject);
			}
		}

		/// <summary>Re-parents without touching the local values.</summary>
		internal void Attach(Transform newParent)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Turns about a world axis by an angle in radians.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * 180f / Mathf.PI, axis) * rotation;
		}

		/// <summary>Turns about a local axis by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation = localRot * Quaternion.AngleAxis(angle * 180f / Mathf.PI, axis);
		}
	}
}
