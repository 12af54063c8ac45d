// Headless stand-in for Unity's Camera: an orthographic view mapping screen pixels to world points.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;

		internal static Camera mainCache;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				Camera c = mainCache;
				if (c != null && c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				mainCache = null;
				foreach (GameObject g in Engine.objects) {
					if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return mainCache = c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>World units per screen pixel.</summary>
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>Screen (0,0) is the bottom-left corner; the screen centre is the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((p.x - c.x) / k + Screen.width / 2f, (p.y - c.y) / k + Screen.height / 2f, p.z - c.z);
		}

		/// <summary>From the screen point's world position along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(p), Vector3.forward);
		}
	}
}
