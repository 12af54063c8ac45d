using UnityEngine;

/// <summary>
/// A flat quad of Size world units on the object's mesh, centred on the object, showing the part
/// TextureCoords of its texture. TextureCoords are texture pixels counted from the top-left corner.
/// </summary>
[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
public class Sprite2D : MonoBehaviour {
	public Vector2 Size = Vector2.one;
	public Rect TextureCoords = new Rect(0, 0, 1, 1);
	[SerializeField]protected Vector2 textureSize = Vector2.one;
	protected Vector2 center = Vector2.zero;

	protected virtual void Awake(){
		UpdateMesh();
	}

	public void UpdateMesh(){
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		float x0 = center.x - Size.x / 2;
		float x1 = center.x + Size.x / 2;
		float y0 = center.y - Size.y / 2;
		float y1 = center.y + Size.y / 2;
		mesh.vertices = new Vector3[] {new Vector3(x0, y0, 0), new Vector3(x0, y1, 0), new Vector3(x1, y1, 0), new Vector3(x1, y0, 0)};
		// The texture's v axis points up, the pixel rows of TextureCoords go down.
		float u0 = TextureCoords.x / textureSize.x;
		float u1 = (TextureCoords.x + TextureCoords.width) / textureSize.x;
		float v0 = 1 - (TextureCoords.y + TextureCoords.height) / textureSize.y;
		float v1 = 1 - TextureCoords.y / textureSize.y;
		mesh.uv = new Vector2[] {new Vector2(u0, v0), new Vector2(u0, v1), new Vector2(u1, v1), new Vector2(u1, v0)};
		mesh.triangles = new int[] {0, 1, 2, 0, 2, 3};
	}

	/// <summary>
	/// Changes the alpha of this object's own copy of the material; a sprite without material has
	/// nothing to fade.
	/// </summary>
	public void setAlpha(float a){
		if (renderer.sharedMaterial != null){
			Color color = renderer.material.color;
			color.a = a;
			renderer.material.color = color;
		}
	}
}
