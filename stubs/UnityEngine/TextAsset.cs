// Headless stand-in for Unity's TextAsset: a text file loaded from Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(string name, string text) { this.name = name; this.text = text; }

		public string text { get; }
	}
}
