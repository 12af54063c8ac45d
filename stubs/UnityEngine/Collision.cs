// Headless stand-in for Unity's Collision: what OnCollisionEnter is told about the other collider.
namespace UnityEngine
{
	public class Collision
	{
		readonly Collider other;

		internal Collision(Collider other) { this.other = other; }

		public Collider collider { get { return other; } }
	}
}
