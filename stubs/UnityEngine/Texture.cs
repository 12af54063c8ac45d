// Headless stand-in for Unity's Texture: a named image with no pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal Texture(string name) { this.name = name; }
	}
}
