// Headless stand-in for Unity's DeviceOrientation: the orientations the game tells apart.
namespace UnityEngine
{
	public enum DeviceOrientation { Unknown = 0, LandscapeLeft = 3, FaceUp = 5, FaceDown = 6 }
}
