// Headless stand-in for Unity's MeshFilter: holds the object's mesh.
using System;

namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		[NonSerialized] Mesh own;

		/// <summary>As in Unity, the first read makes this filter its own copy of the shared mesh, or a new empty mesh.</summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null || !ReferenceEquals(sharedMesh, own)) {
					own = sharedMesh == null ? new Mesh() : new Mesh(sharedMesh);
					sharedMesh = own;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}
}
