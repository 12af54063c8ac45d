// Headless stand-in for Unity's Component: a part attached to a GameObject, with message sending.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;
		internal int bornFrame;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public HingeJoint hingeJoint { get { return go.hingeJoint; } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }

		/// <summary>Calls the method on the scripts of this object, then of each parent.</summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.SendMessageToScripts(methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Calls the method on the scripts of this object and of all its active descendants.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(go, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject g, string methodName, object parameter)
		{
			if (g.dead || !g.activeInHierarchy) return false;
			bool received = g.SendMessageToScripts(methodName, parameter);
			foreach (Transform child in g.transform.children.ToArray())
				if (Broadcast(child.gameObject, methodName, parameter)) received = true;
			return received;
		}

		/// <summary>Engine components (audio, animation, ...) advance here once a frame, after the scripts' Update.</summary>
		internal virtual void EngineTick(float dt) { }
	}
}
