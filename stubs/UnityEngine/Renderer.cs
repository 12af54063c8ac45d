// Headless stand-in for Unity's Renderer: draws nothing; holds visibility and material.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		[NonSerialized] Material own;

		/// <summary>As in Unity, the first read makes this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterial != null && !ReferenceEquals(sharedMaterial, own)) {
					own = new Material(sharedMaterial);
					sharedMaterial = own;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}
}
