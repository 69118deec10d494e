// Stand-in for Unity's Resources: Load reads a prefab file Resources/<path>.prefab beside the
// game's assembly. One object a line, children indented two spaces, '#' starts a comment line:
//   Name [#Tag] [inactive] [Type ...] [field=N ...]
// field=N sizes an array field of a script on that line; a child named after a public field of a
// script on an ancestor is assigned to that field (an array field takes such children in order).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (!File.Exists (file))
				return null;
			Prefab root = new Prefab ();
			List<Prefab> open = new List<Prefab> { root };
			foreach (string line in File.ReadAllLines (file)) {
				string text = line.Trim ();
				if (text.Length == 0 || text.StartsWith ("#"))
					continue;
				int depth = (line.Length - line.TrimStart ().Length) / 2 + 1;
				Prefab node = new Prefab { words = text.Split (' ', StringSplitOptions.RemoveEmptyEntries) };
				open [depth - 1].children.Add (node);
				open.RemoveRange (depth, open.Count - depth);
				open.Add (node);
			}
			GameObject template = new GameObject (path, false);
			template.prefab = root.children [0];
			return template;
		}

		public static void UnloadUnusedAssets ()
		{
		}
	}

	class Prefab
	{
		internal string[] words;
		internal List<Prefab> children = new List<Prefab> ();
		static Dictionary<string, Type> types = new Dictionary<string, Type> ();

		internal GameObject Create (Transform parent)
		{
			GameObject go = new GameObject (words [0]);
			go.transform.parent = parent;
			List<Component> scripts = new List<Component> ();
			foreach (string word in words.AsSpan (1)) {
				if (word.StartsWith ("#"))
					go.tag = word.Substring (1);
				else if (word == "inactive")
					go.active = false;
				else if (!word.Contains ("="))
					scripts.Add (go.AddComponent (TypeNamed (word)));
			}
			foreach (string word in words) {
				string[] pair = word.Split ('=');
				if (pair.Length == 2) {
					foreach (Component script in scripts) {
						FieldInfo field = script.GetType ().GetField (pair [0]);
						if (field != null)
							field.SetValue (script, Array.CreateInstance (field.FieldType.GetElementType (), int.Parse (pair [1])));
					}
				}
			}
			foreach (Prefab node in children) {
				GameObject child = node.Create (go.transform);
				Assign (child, go);
			}
			return go;
		}

		// The nearest ancestor's script with a public field of the child's name takes it.
		static void Assign (GameObject child, GameObject ancestor)
		{
			for (Transform t = ancestor.transform; t != null; t = t.parent) {
				foreach (Component script in t.gameObject.components) {
					FieldInfo field = script.GetType ().GetField (child.name);
					if (field == null)
						continue;
					Type type = field.FieldType.IsArray ? field.FieldType.GetElementType () : field.FieldType;
					object part = type == typeof(GameObject) ? child : (object)child.GetComponent (type);
					Array array = field.GetValue (script) as Array;
					if (array == null)
						field.SetValue (script, part);
					else
						array.SetValue (part, Array.IndexOf (array, null));
					return;
				}
			}
		}

		static Type TypeNamed (string name)
		{
			if (!types.ContainsKey (name)) {
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
					foreach (Type type in assembly.GetTypes ()) {
						if (type.Name == name && typeof(Component).IsAssignableFrom (type))
							types [name] = type;
					}
				}
			}
			return types [name];
		}
	}
}
