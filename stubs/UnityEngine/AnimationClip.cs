// Headless stand-in for Unity's AnimationClip: a named clip of a given length, with no curves.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		float clipLength;

		internal AnimationClip(string name, float length) { this.name = name; clipLength = length; }

		/// <summary>Seconds.</summary>
		public float length { get { return clipLength; } }
	}
}
