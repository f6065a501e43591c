// Stand-in for the Unity engine's Resources: assets are JSON files in the Resources/ folder beside
// the program. An asset file holds "$type" and its public fields by name; a field that refers to
// another asset holds that asset's path. A prefab ("$type": "GameObject") holds a name, its
// components (type and fields) and its children; a field that refers to an object or component
// inside the prefab holds that object's name. One instance per path; a missing file gives null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object> ();
		public static string Root = Path.Combine (AppContext.BaseDirectory, "Resources");

		internal static void Clear () { cache.Clear (); }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which unloads assets nothing references any
		/// more and returns an AsyncOperation. Cached assets stay until Clear empties the cache.
		/// </summary>
		public static void UnloadUnusedAssets () { }

		public static Object Load (string path) { return Load (path, typeof (Object)); }
		public static T Load<T> (string path) where T : Object { return Load (path, typeof (T)) as T; }
		public static Object Load (string path, Type type)
		{
			if (!cache.TryGetValue (path, out var asset))
			{
				string file = Path.Combine (Root, path + ".json");
				if (!File.Exists (file)) return null;
				using (var doc = JsonDocument.Parse (File.ReadAllText (file)))
					asset = Read (path, doc.RootElement);
			}
			return type.IsInstanceOfType (asset) ? asset : null;
		}

		public static Object[] LoadAll (string folder, Type type)
		{
			string dir = Path.Combine (Root, folder);
			if (!Directory.Exists (dir)) return new Object[0];
			return Directory.GetFiles (dir, "*.json", SearchOption.AllDirectories).OrderBy (f => f, StringComparer.Ordinal)
				.Select (f => Load (Path.GetRelativePath (Root, f).Replace ('\\', '/').Replace (".json", ""), type))
				.Where (o => o != null).ToArray ();
		}

		static Object Read (string path, JsonElement e)
		{
			Type t = FindType (e.GetProperty ("$type").GetString ());
			if (t == typeof (GameObject))
			{
				var fills = new List<Action> ();
				var root = ReadObject (e, null, fills);
				cache [path] = root;
				fills.ForEach (f => f ());
				return root;
			}
			var o = (Object)Activator.CreateInstance (t, true);
			o.name = Path.GetFileName (path);
			cache [path] = o;
			Fill (o, e, null);
			Engine.FillDefaults (o);
			return o;
		}

		static GameObject ReadObject (JsonElement e, Transform parent, List<Action> fills)
		{
			var g = new GameObject (e.GetProperty ("name").GetString (), true);
			g.transform.SetParentRaw (parent);
			if (e.TryGetProperty ("active", out var a)) g.activeSelfField = a.GetBoolean ();
			if (e.TryGetProperty ("tag", out var tag)) g.tag = tag.GetString ();
			if (e.TryGetProperty ("layer", out var layer)) g.layer = layer.GetInt32 ();
			if (e.TryGetProperty ("position", out var p)) g.transform.localPosition = (Vector3)Value (typeof (Vector3), p, null);
			if (e.TryGetProperty ("components", out var cs))
				foreach (var ce in cs.EnumerateArray ())
				{
					var c = g.AddComponent (FindType (ce.GetProperty ("type").GetString ()));
					if (ce.TryGetProperty ("fields", out var fe)) fills.Add (() => Fill (c, fe, g.transform.root.gameObject));
				}
			if (e.TryGetProperty ("children", out var ch))
				foreach (var ce in ch.EnumerateArray ()) ReadObject (ce, g.transform, fills);
			return g;
		}

		static void Fill (object o, JsonElement e, GameObject prefab)
		{
			foreach (var p in e.EnumerateObject ())
			{
				if (p.Name == "$type") continue;
				var f = o.GetType ().GetField (p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
				if (f == null) throw new InvalidDataException ("No field " + p.Name + " in " + o.GetType ().Name);
				f.SetValue (o, Value (f.FieldType, p.Value, prefab));
			}
		}

		static object Value (Type t, JsonElement v, GameObject prefab)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof (string)) return v.GetString ();
			if (t == typeof (int)) return v.GetInt32 ();
			if (t == typeof (long)) return v.GetInt64 ();
			if (t == typeof (float)) return v.GetSingle ();
			if (t == typeof (bool)) return v.GetBoolean ();
			if (t.IsEnum) return Enum.Parse (t, v.GetString ());
			if (t == typeof (Vector3)) { var a = v.EnumerateArray ().Select (x => x.GetSingle ()).ToArray (); return new Vector3 (a [0], a [1], a [2]); }
			if (t.IsArray)
			{
				var items = v.EnumerateArray ().Select (x => Value (t.GetElementType (), x, prefab)).ToArray ();
				var arr = Array.CreateInstance (t.GetElementType (), items.Length);
				for (int i = 0; i < items.Length; i++) arr.SetValue (items [i], i);
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>))
			{
				var list = (IList)Activator.CreateInstance (t);
				foreach (var x in v.EnumerateArray ()) list.Add (Value (t.GetGenericArguments () [0], x, prefab));
				return list;
			}
			if (typeof (GameObject) == t || typeof (Component).IsAssignableFrom (t))
			{
				var g = prefab == null ? null : Engine.Subtree (prefab).FirstOrDefault (x => x.name == v.GetString ());
				return g == null ? null : t == typeof (GameObject) ? (object)g : g.GetComponent (t);
			}
			if (typeof (Object).IsAssignableFrom (t)) return Load (v.GetString (), t);
			var o = Activator.CreateInstance (t);
			Fill (o, v, prefab);
			return o;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> ();
		public static Type FindType (string name)
		{
			if (!types.TryGetValue (name, out var t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (name) ?? a.GetType ("UnityEngine." + name)).FirstOrDefault (x => x != null);
				types [name] = t ?? throw new InvalidDataException ("Unknown type " + name);
			}
			return t;
		}
	}
}
