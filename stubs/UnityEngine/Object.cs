// Headless stand-in for Unity's UnityEngine.Object: names, instance ids, destruction, copies and scene queries.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string objectName;
		internal bool dead;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other is null && dead); }
		public override int GetHashCode() { return id; }

		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.dead, bNull = b is null || b.dead;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.dead; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			if (o is null || o.dead || Engine.pendingDestroy.Contains(o)) return;
			Engine.pendingDestroy.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (o is null || o.dead) return;
			if (o is GameObject) ((GameObject)o).DestroyNow(true);
			else if (o is Component) ((Component)o).gameObject.RemoveComponent((Component)o);
			else o.dead = true;
		}

		/// <summary>Components (or GameObjects) of that type on active scene objects, as an array of that element type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.objects) {
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components)
					if (!c.dead && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original)
		{
			return Copy(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Copy(original, true, position, rotation);
		}

		/// <summary>
		/// Copies the GameObject tree (of a GameObject or a component's object) into the scene with its components'
		/// field values; references into the copied tree point at the copies. Awake runs once the copy is complete.
		/// </summary>
		static Object Copy(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in CopiedFields(pair.Key.GetType()))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			root.name = source.name + "(Clone)";
			root.transform.position = place ? position : source.transform.position;
			root.transform.rotation = place ? rotation : source.transform.rotation;
			Engine.AwakeTree(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform, st = source.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) t.Attach(parent);
			foreach (Component c in source.components) {
				if (c is Transform || c.dead) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(d);
				map[c] = d;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		/// <summary>Instance fields from the type down to (not including) Component's bookkeeping; [NonSerialized] ones are left fresh.</summary>
		static List<FieldInfo> CopiedFields(Type type)
		{
			List<FieldInfo> fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			fields = new List<FieldInfo>();
			// Every instance field not marked [NonSerialized] is copied, private ones too; Unity
			// copies only public and [SerializeField] fields, so a private field without that
			// attribute starts from its initial value there but keeps the original's value in this
			// stub.
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsNotSerialized) fields.Add(f);
			fieldCache[type] = fields;
			return fields;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object copy;
			if (!(o is null) && map.TryGetValue(o, out copy)) return copy;
			Array array = value as Array;
			if (array == null) return value;
			// Only arrays get a new instance here; any other reference, such as a List, is shared
			// by the original and the copy, whereas Unity gives the copy its own serialized List.
			Array result = (Array)array.Clone();
			if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
			return result;
		}
	}
}
