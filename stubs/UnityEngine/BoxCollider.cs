// Headless stand-in for Unity's BoxCollider: a box given by centre and size in the object's local space.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>As in Unity, a box left at its default size takes the bounds of the object's mesh.</summary>
		void Awake()
		{
			if (center != Vector3.zero || size != Vector3.one) return;
			MeshFilter mf = GetComponent<MeshFilter>();
			if (mf == null || mf.sharedMesh == null || mf.sharedMesh.vertices.Length == 0) return;
			Vector3 min = mf.sharedMesh.vertices[0], max = min;
			foreach (Vector3 v in mf.sharedMesh.vertices) {
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			center = (min + max) / 2f;
			size = max - min;
		}

		internal override void GetBox(out Vector3 worldCenter, out Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			worldCenter = transform.position + transform.rotation * new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
		}
	}
}
