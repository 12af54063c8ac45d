// Headless stand-in for Unity's Resources: loads placeholder assets (prefabs, clips, materials, textures, texts) from the Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// Unity finds an asset by its path alone, whatever its file type; this stub only tries
		/// these five extensions, in this order, and the first file found decides what kind of
		/// asset it becomes.
		/// </summary>
		static readonly string[] extensions = { ".prefab", ".clip", ".mat", ".png", ".xml" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>The asset at Resources/path (the extension picks its kind), loaded once; null when missing.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (cache.TryGetValue(path, out asset)) return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			foreach (string ext in extensions) {
				string file = Find(Engine.ResourcesPath, path + ext);
				if (file == null) continue;
				switch (ext) {
					case ".prefab": asset = LoadPrefab(file, path); break;
					case ".clip": asset = new AudioClip(name, ParseFloat(File.ReadAllText(file).Trim())); break;
					case ".mat": asset = LoadMaterial(file, name); break;
					// Unity's Texture carries pixels and a size; here a .png gives only a named
					// Texture, and the file itself is never read.
					case ".png": asset = new Texture(name); break;
					default: asset = new TextAsset(name, File.ReadAllText(file)); break;
				}
				break;
			}
			return cache[path] = asset;
		}

		/// <summary>
		/// Empty here and returns nothing, while Unity's version frees assets that nothing refers
		/// to and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		internal static void Clear() { cache.Clear(); }

		/// <summary>The file at the relative path, its parts matched without regard to case as Unity does.</summary>
		static string Find(string folder, string relative)
		{
			if (folder == null) return null;
			string exact = Path.Combine(folder, relative);
			if (File.Exists(exact)) return exact;
			string current = folder;
			string[] parts = relative.Split('/');
			for (int i = 0; i < parts.Length; i++) {
				if (!Directory.Exists(current)) return null;
				string next = null;
				foreach (string entry in Directory.GetFileSystemEntries(current))
					if (string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase)) next = entry;
				if (next == null) return null;
				current = next;
			}
			return File.Exists(current) ? current : null;
		}

		static Material LoadMaterial(string file, string name)
		{
			Material material = new Material(name);
			foreach (string line in File.ReadAllLines(file))
				if (line.Trim().StartsWith("texture=")) material.mainTexture = Load(line.Trim().Substring(8)) as Texture;
			return material;
		}

		/// <summary>
		/// One object a line, indented two spaces a level; "+Type field=value ..." adds a component, "@key=value" sets
		/// active or position. The tree stays out of the scene. The root is cached
		/// as soon as it exists, so fields may refer back to the prefab itself.
		/// </summary>
		static GameObject LoadPrefab(string file, string path)
		{
			GameObject root = null;
			List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
			HashSet<Component> required = new HashSet<Component>();
			string[] lines = File.ReadAllLines(file);
			for (int n = 0; n < lines.Length; n++) {
				string line = lines[n].Trim();
				if (line.Length == 0) continue;
				int depth = (lines[n].Length - lines[n].TrimStart(' ').Length) / 2;
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= depth) stack.RemoveAt(stack.Count - 1);
				GameObject owner = stack.Count > 0 ? stack[stack.Count - 1].Value : null;
				try {
					if (line[0] == '+') AddComponent(owner, Tokens(line.Substring(1)), required);
					else if (line[0] == '@') SetProperty(owner, line.Substring(1));
					else {
						GameObject g = new GameObject(line, false);
						if (owner != null) g.transform.Attach(owner.transform);
						else if (root == null) cache[path] = root = g;
						stack.Add(new KeyValuePair<int, GameObject>(depth, g));
					}
				} catch (Exception e) {
					throw new FormatException(file + ":" + (n + 1) + ": " + e.Message, e);
				}
			}
			return root;
		}

		static void AddComponent(GameObject owner, List<string> tokens, HashSet<Component> required)
		{
			Type type = FindType(tokens[0]);
			Component c = null;
			foreach (Component k in owner.components)
				if (k.GetType() == type && required.Remove(k)) { c = k; break; }
			if (c == null) {
				int before = owner.components.Count;
				c = owner.AddComponent(type);
				for (int i = before; i < owner.components.Count; i++)
					if (owner.components[i] != c) required.Add(owner.components[i]);
			}
			for (int i = 1; i < tokens.Count; i++) {
				int eq = tokens[i].IndexOf('=');
				SetMember(c, tokens[i].Substring(0, eq), tokens[i].Substring(eq + 1));
			}
		}

		static void SetProperty(GameObject g, string line)
		{
			int eq = line.IndexOf('=');
			string key = line.Substring(0, eq), value = line.Substring(eq + 1);
			switch (key) {
				case "active": g.activeFlag = bool.Parse(value); break;
				case "position": g.transform.localPosition = (Vector3)Parse(typeof(Vector3), value); break;
				default: throw new FormatException("unknown property @" + key);
			}
		}

		/// <summary>Sets a field (or else a writable property) by name, declared on the type or its bases, public or not.</summary>
		static void SetMember(Component c, string name, string value)
		{
			const BindingFlags all = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = c.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, all);
				if (f != null) { f.SetValue(c, Parse(f.FieldType, value)); return; }
				PropertyInfo p = t.GetProperty(name, all);
				if (p != null && p.CanWrite) { p.SetValue(c, Parse(p.PropertyType, value), null); return; }
			}
			throw new MissingMemberException(c.GetType().Name, name);
		}

		static object Parse(Type type, string s)
		{
			if (type == typeof(string)) return s;
			if (type == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
			if (type == typeof(uint)) return uint.Parse(s, CultureInfo.InvariantCulture);
			if (type == typeof(float)) return ParseFloat(s);
			if (type == typeof(bool)) return bool.Parse(s);
			if (type.IsEnum) return Enum.Parse(type, s);
			if (type == typeof(Vector2) || type == typeof(Vector3)) {
				string[] p = s.Split(',');
				if (type == typeof(Vector2)) return new Vector2(ParseFloat(p[0]), ParseFloat(p[1]));
				return new Vector3(ParseFloat(p[0]), ParseFloat(p[1]), p.Length > 2 ? ParseFloat(p[2]) : 0f);
			}
			if (type.IsArray) {
				string[] parts = s.Length == 0 ? new string[0] : s.Split('|');
				Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++) array.SetValue(Parse(type.GetElementType(), parts[i]), i);
				return array;
			}
			if (typeof(Object).IsAssignableFrom(type)) {
				Object asset = Load(s);
				if (asset == null) Debug.LogWarning("Resources: no asset " + s);
				if (asset is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
				return asset;
			}
			throw new NotSupportedException("cannot read a " + type.Name + " from \"" + s + "\"");
		}

		static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>A class by name: game classes have no namespace, engine classes are in UnityEngine.</summary>
		static Type FindType(string name)
		{
			Type type;
			if (types.TryGetValue(name, out type)) return type;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if ((type = a.GetType(name) ?? a.GetType("UnityEngine." + name)) != null) return types[name] = type;
			throw new TypeLoadException("no component class " + name);
		}

		/// <summary>Splits on spaces; double quotes group a value with spaces (and are dropped).</summary>
		static List<string> Tokens(string s)
		{
			List<string> tokens = new List<string>();
			StringBuilder token = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char ch in s) {
				if (ch == '"') { quoted = !quoted; any = true; }
				else if (char.IsWhiteSpace(ch) && !quoted) {
					if (any) tokens.Add(token.ToString());
					token.Clear();
					any = false;
				} else { token.Append(ch); any = true; }
			}
			if (any) tokens.Add(token.ToString());
			return tokens;
		}
	}
}
