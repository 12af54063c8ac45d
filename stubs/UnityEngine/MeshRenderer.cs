// Headless stand-in for Unity's MeshRenderer: a Renderer for the object's MeshFilter.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
