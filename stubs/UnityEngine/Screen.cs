// Headless stand-in for Unity's Screen: a settable screen size and density.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 768;
		public static int height { get; set; } = 1024;
		public static float dpi { get; set; } = 132f;
	}
}
