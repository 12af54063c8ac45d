// Headless stand-in for Unity's RaycastHit: the collider a Physics.Raycast hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider hitCollider;

		public Collider collider { get { return hitCollider; } }
	}
}
