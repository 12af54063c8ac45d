// Headless stand-in for Unity's player loop: the frame step, the scene registry and the calls into scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Live scene objects, in creation order.</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int frame;
		static string resourcesPath;

		/// <summary>The Resources folder; by default the first folder named Resources walking up from the program's folder.</summary>
		public static string ResourcesPath
		{
			get
			{
				for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); resourcesPath == null && d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) resourcesPath = Path.Combine(d.FullName, "Resources");
				return resourcesPath;
			}
			set { resourcesPath = value; Resources.Clear(); }
		}

		/// <summary>
		/// One frame: Start (once) then Update of enabled scripts on active objects, then the engine components'
		/// tick and physics, then the end of frame (pending Destroy calls, key-down flags).
		/// </summary>
		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			Input.BeginFrame();
			GameObject[] snapshot = objects.ToArray();
			foreach (GameObject g in snapshot)
				foreach (Component c in Live(g))
					if (!c.started && c.awoken && c.bornFrame < frame && Enabled(c)) {
						c.started = true;
						Call(c, "Start", null, false);
					}
			foreach (GameObject g in snapshot)
				foreach (Component c in Live(g))
					if (c.started && Enabled(c) && !c.dead && g.activeInHierarchy) Call(c, "Update", null, false);
			foreach (GameObject g in snapshot)
				foreach (Component c in Live(g))
					if (!c.dead && g.activeInHierarchy) c.EngineTick(dt);
			Physics.Step(dt);
			while (pendingDestroy.Count > 0) {
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch) Object.DestroyImmediate(o);
			}
			Input.EndFrame();
		}

		static Component[] Live(GameObject g)
		{
			return g.dead || !g.activeInHierarchy ? new Component[0] : g.components.ToArray();
		}

		static bool Enabled(Component c)
		{
			Behaviour b = c as Behaviour;
			return b == null || b.enabled;
		}

		/// <summary>A clean engine: no objects, time 0, no input, the default screen and paths, nothing cached.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) {
				g.dead = true;
				foreach (Component c in g.components) c.dead = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			frame = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.Reset();
			Screen.width = 768;
			Screen.height = 1024;
			Screen.dpi = 132f;
			Resources.Clear();
			Application.levelLoader = null;
			Application.isQuitting = false;
			Application.persistentDataPath = null;
			Camera.mainCache = null;
			Random.Reset();
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake", null, false);
		}

		/// <summary>Wakes the not yet woken components of an active scene object and its active descendants, depth first.</summary>
		internal static void AwakeTree(GameObject g)
		{
			if (g.inScene && !g.dead && g.activeInHierarchy) Wake(g);
		}

		static void Wake(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (!c.dead) Awake(c);
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf && !child.gameObject.dead) Wake(child.gameObject);
		}

		sealed class Handler
		{
			public MethodInfo method;
			public Type parameter;
		}

		static readonly Dictionary<Type, Dictionary<string, Handler[]>> handlers = new Dictionary<Type, Dictionary<string, Handler[]>>();

		/// <summary>
		/// Calls the named method of a component: found on its own type first, then its bases, public or not.
		/// With an argument, a one-parameter method that takes it is preferred, else a parameterless one.
		/// Exceptions from the method propagate as they are. Returns false when there is no such method.
		/// </summary>
		internal static bool Call(Component c, string name, object arg, bool withArg)
		{
			Handler chosen = null;
			foreach (Handler h in Lookup(c.GetType(), name)) {
				if (h.parameter == null) { if (chosen == null) chosen = h; }
				else if (withArg && (arg == null ? !h.parameter.IsValueType : h.parameter.IsInstanceOfType(arg))) { chosen = h; break; }
			}
			if (chosen == null) return false;
			try {
				chosen.method.Invoke(c, chosen.parameter == null ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static Handler[] Lookup(Type type, string name)
		{
			Dictionary<string, Handler[]> byName;
			if (!handlers.TryGetValue(type, out byName)) handlers[type] = byName = new Dictionary<string, Handler[]>();
			Handler[] found;
			if (byName.TryGetValue(name, out found)) return found;
			List<Handler> list = new List<Handler>();
			for (Type t = type; list.Count == 0 && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && ps.Length <= 1 && !m.ContainsGenericParameters)
						list.Add(new Handler { method = m, parameter = ps.Length == 0 ? null : ps[0].ParameterType });
				}
			return byName[name] = list.ToArray();
		}
	}
}
