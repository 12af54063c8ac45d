// Headless stand-in for Unity's Touch: one finger's screen position.
namespace UnityEngine
{
	public struct Touch
	{
		internal Touch(Vector2 position) { this.position = position; }

		public Vector2 position { get; }
	}
}
