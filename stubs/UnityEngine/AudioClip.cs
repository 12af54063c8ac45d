// Headless stand-in for Unity's AudioClip: a named sound of a given length, with no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		float clipLength;

		internal AudioClip(string name, float length) { this.name = name; clipLength = length; }

		/// <summary>Seconds.</summary>
		public float length { get { return clipLength; } }
	}
}
