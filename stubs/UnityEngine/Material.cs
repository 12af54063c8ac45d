// Headless stand-in for Unity's Material: a colour and a texture, no shader.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		internal Material(string name) { this.name = name; }

		internal Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}
}
