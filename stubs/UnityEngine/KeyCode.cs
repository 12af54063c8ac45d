// Headless stand-in for Unity's KeyCode: the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Home = 278, Menu = 319 }
}
