// Headless stand-in for Unity's AnimationState: play time and speed of one clip of an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		internal readonly AnimationClip clip;
		internal bool playing;

		public float speed = 1f;
		public float time;

		internal AnimationState(AnimationClip clip) { this.clip = clip; }

		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
	}
}
