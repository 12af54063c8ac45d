// Headless stand-in for Unity's GameObject: a named, tagged node holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		/// <summary>False for prefab templates, which stay out of the scene.</summary>
		internal readonly bool inScene;
		Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			trans = new Transform();
			Attach(trans);
			if (inScene) Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return activeFlag && (trans.parentT == null || trans.parentT.gameObject.activeInHierarchy); }
		}

		/// <summary>Activation wakes (Awake) the components that have not been woken yet.</summary>
		public void SetActive(bool value)
		{
			activeFlag = value;
			if (value) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the RequireComponent types first; Awake runs at once when the object is active in the scene.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (inScene && activeInHierarchy) Engine.Awake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			c.bornFrame = Engine.frame;
			components.Add(c);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.dead && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>The first component whose class (or a base class) has that name.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null && !c.dead; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (!c.dead && c is T) found.Add((T)c);
			return found.ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		/// <summary>The first active scene object with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) found.Add(g);
			return found.ToArray();
		}

		/// <summary>Calls the method on every MonoBehaviour of this object that has it; true when one had it.</summary>
		internal bool SendMessageToScripts(string method, object arg)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.dead && Engine.Call(c, method, arg, true)) received = true;
			return received;
		}

		internal void RemoveComponent(Component c)
		{
			if (c.awoken) Engine.Call(c, "OnDestroy", null, false);
			c.dead = true;
			components.Remove(c);
		}

		/// <summary>Destroys the children, then this object and its components (OnDestroy for woken ones when notify).</summary>
		internal void DestroyNow(bool notify)
		{
			if (dead) return;
			foreach (Transform child in trans.children.ToArray()) child.gameObject.DestroyNow(notify);
			if (notify)
				foreach (Component c in components.ToArray())
					if (c.awoken && !c.dead) Engine.Call(c, "OnDestroy", null, false);
			dead = true;
			foreach (Component c in components) c.dead = true;
			trans.Attach(null);
			Engine.objects.Remove(this);
		}
	}
}
