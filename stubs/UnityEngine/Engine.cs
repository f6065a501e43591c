// Stand-in for the Unity engine's player loop. Not Unity API: the host-facing class that the
// example and the tests drive. It registers scene builders, loads scenes, runs frames of 0.02 s,
// raises keys, delivers trigger and collision contacts, and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 0.02f;
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static bool Building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static string pendingLevel;
		internal static KeyCode? pendingKey, currentKey;

		/// <summary>Exceptions thrown by the game's code, which the engine logs and survives.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();
		public static bool QuitRequested { get; internal set; }

		class Routine
		{
			public MonoBehaviour owner; public string name; public Coroutine handle = new Coroutine ();
			public Stack<IEnumerator> stack = new Stack<IEnumerator> ();
			public int frame; public double until = -1; public WWW www; public Coroutine other;
		}

		public static void RegisterScene (string name, Action builder) { scenes [name] = builder; }

		static List<(FieldInfo, object)> statics;

		/// <summary>
		/// Everything back to a fresh start, as a new process would have it: objects, PlayerPrefs,
		/// coroutines, time, input, and the static fields of these assemblies and of the stand-ins.
		/// </summary>
		public static void Reset (params Assembly[] assemblies)
		{
			if (statics == null)
				statics = assemblies.Append (typeof (Engine).Assembly).Distinct ().SelectMany (a => a.GetTypes ())
					.Where (t => !t.IsGenericTypeDefinition && t != typeof (Engine))
					.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					.Where (f => !f.IsLiteral && !f.IsInitOnly).Select (f => (f, f.GetValue (null))).ToList ();
			foreach (var (f, v) in statics)
				f.SetValue (null, v is ICollection && !(v is Array) ? Activator.CreateInstance (v.GetType ()) : v);
			Objects.Clear (); routines.Clear (); Errors.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.Reset ();
			Resources.Clear ();
			pendingLevel = null; pendingKey = currentKey = null; QuitRequested = false;
			UICamera.mTouches.Clear ();
		}

		/// <summary>Loads a scene at once (Application.LoadLevel waits for the end of the frame).</summary>
		public static void LoadScene (string name)
		{
			pendingLevel = null;
			if (!scenes.TryGetValue (name, out var build)) { Debug.LogError ("Scene '" + name + "' couldn't be loaded"); return; }
			foreach (var go in Objects.Where (g => g.transform.parent == null && !g.keep).ToList ()) Destroy (go);
			Application.loadedLevelName = name;
			Building = true;
			try { build (); } finally { Building = false; }
			foreach (var go in Objects.ToList ()) WakeNew (go);
			// Passes 0 as the level argument, where Unity's OnLevelWasLoaded receives the loaded
			// scene's index.
			foreach (var b in LiveBehaviours ()) Call (b, "OnLevelWasLoaded", 0);
		}

		public static void PressKey (KeyCode key) { pendingKey = key; }

		/// <summary>Runs frames for the given span of unscaled time.</summary>
		public static void Run (float seconds)
		{
			int n = Math.Max (1, (int)Math.Round (seconds / FrameStep));
			for (int i = 0; i < n && !QuitRequested; i++) Frame ();
		}

		public static void Frame ()
		{
			Time.Advance ();
			currentKey = pendingKey; pendingKey = null;
			var live = LiveBehaviours ();
			foreach (var b in live) if (Alive (b) && !b.started) { b.started = true; Call (b, "Start"); }
			// FixedUpdate runs exactly once per frame. Unity runs it once for each fixed step that
			// fits the elapsed time, which with 0.02 s frames and Unity's default 0.02 s step also
			// comes to one.
			foreach (var b in live) if (Alive (b)) Call (b, "FixedUpdate");
			foreach (var b in live) if (Alive (b)) Call (b, "Update");
			foreach (var r in routines.ToList ()) Resume (r);
			foreach (var b in live) if (Alive (b)) Call (b, "LateUpdate");
			currentKey = null;
			if (pendingLevel != null) LoadScene (pendingLevel);
		}

		/// <summary>Sends a message to every live behaviour (OnApplicationPause and the like).</summary>
		public static void Broadcast (string method, params object[] args)
		{
			foreach (var b in LiveBehaviours ()) if (Alive (b)) Call (b, method, args);
		}

		/// <summary>A trigger contact begins or ends between two objects.</summary>
		public static void Trigger (GameObject a, GameObject b, bool enter)
		{
			Collider ca = ContactCollider (a), cb = ContactCollider (b);
			if (ca == null || cb == null) return;
			string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
			SendMessage (a, m, true, cb);
			SendMessage (b, m, true, ca);
		}

		public static void Collide (GameObject a, GameObject b)
		{
			Collider ca = ContactCollider (a), cb = ContactCollider (b);
			if (ca == null || cb == null) return;
			SendMessage (a, "OnCollisionEnter", true, new Collision (cb));
			SendMessage (b, "OnCollisionEnter", true, new Collision (ca));
		}

		static Collider ContactCollider (GameObject g)
		{
			if (g == null || !g.activeInHierarchy) return null;
			// An object without a collider gets one added so that the contact still arrives, where
			// Unity reports no contact for an object with no collider.
			var c = g.GetComponent<Collider> () ?? g.AddComponent<Collider> ();
			return c.enabled ? c : null;
		}

		static bool Alive (Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		static List<Behaviour> LiveBehaviours ()
		{
			return Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Behaviour> ()
				.Where (b => b.awoken && Alive (b)).ToList ();
		}

		internal static IEnumerable<GameObject> Subtree (GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.children.ToList ())
				foreach (var d in Subtree (c.gameObject)) yield return d;
		}

		internal static GameObject Find (string path)
		{
			var parts = path.Trim ('/').Split ('/');
			foreach (var g in Objects.OrderBy (g => g.transform.parent == null ? 0 : 1))
			{
				if (!g.activeInHierarchy || g.name != parts [0]) continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.children.FirstOrDefault (c => c.name == parts [i] && c.gameObject.activeInHierarchy);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		// ---- life cycle ----

		internal static void ChangeActivity (GameObject root, Action change)
		{
			var before = Subtree (root).Select (g => (g, g.activeInHierarchy)).ToList ();
			change ();
			foreach (var (g, was) in before)
			{
				bool now = g.activeInHierarchy;
				if (was == now || g.isAsset || Building) continue;
				if (now) Activate (g);
				else foreach (var b in g.components.OfType<Behaviour> ().ToList ())
					if (b.awoken && b.enabled) { Call (b, "OnDisable"); StopCoroutines (b, null); }
			}
		}

		static void Activate (GameObject g)
		{
			foreach (var c in g.components.ToList ())
				if (c is Behaviour b && !b.destroyed)
				{
					if (!b.awoken) Wake (b);
					else if (b.enabled) Call (b, "OnEnable");
				}
		}

		static void WakeNew (GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var c in g.components.ToList ()) Wake (c);
		}

		internal static void Wake (Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			b.awoken = true;
			Call (b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call (b, "OnEnable");
		}

		/// <summary>
		/// Destroys at once, calling OnDisable and OnDestroy now and taking the object out of the
		/// scene list, while Unity's Object.Destroy waits until the end of the current frame.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				foreach (var g in Subtree (go).Reverse ().ToList ())
				{
					bool was = g.activeInHierarchy;
					foreach (var b in g.components.OfType<Behaviour> ().ToList ())
					{
						if (was && b.awoken && b.enabled) Call (b, "OnDisable");
						if (b.awoken) Call (b, "OnDestroy");
						StopCoroutines (b, null);
						b.destroyed = true;
					}
					foreach (var c in g.components) c.destroyed = true;
					g.destroyed = true;
					Objects.Remove (g);
				}
				go.transform.parent?.children.Remove (go.transform);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is Behaviour b && b.awoken)
				{
					if (b.enabled && b.gameObject.activeInHierarchy) Call (b, "OnDisable");
					Call (b, "OnDestroy");
					StopCoroutines (b, null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
			else o.destroyed = true;
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]> ();
		internal static MethodInfo[] FindMethods (Type t, string name)
		{
			if (!methodCache.TryGetValue ((t, name), out var ms))
			{
				var list = new List<MethodInfo> ();
				for (Type x = t; x != null && x != typeof (MonoBehaviour); x = x.BaseType)
					list.AddRange (x.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where (m => m.Name == name && m.GetParameters ().Length <= 1 && !list.Any (o => o.GetBaseDefinition () == m.GetBaseDefinition ())));
				methodCache [(t, name)] = ms = list.ToArray ();
			}
			return ms;
		}

		/// <summary>Calls every method of that name on one component; an argument is dropped for a method without a parameter.</summary>
		internal static void Call (Component c, string method, params object[] args)
		{
			foreach (var m in FindMethods (c.GetType (), method))
			{
				var ps = m.GetParameters ();
				if (ps.Length == 1 && (args.Length == 0 || (args [0] != null && !ps [0].ParameterType.IsInstanceOfType (args [0])))) continue;
				try { m.Invoke (c, ps.Length == 0 ? null : new [] { args [0] }); }
				catch (TargetInvocationException e) { Fail (e.InnerException); }
			}
		}

		internal static void Fail (Exception e)
		{
			Errors.Add (e);
			Debug.LogError (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void SendMessage (GameObject g, string method, bool hasArg, object arg)
		{
			foreach (var c in g.components.ToList ())
				if (!c.destroyed) { if (hasArg) Call (c, method, arg); else Call (c, method); }
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator e, string name)
		{
			if (e == null || owner.gameObject == null || !owner.gameObject.activeInHierarchy) return null;
			var r = new Routine { owner = owner, name = name };
			r.stack.Push (e);
			routines.Add (r);
			Step (r);
			return r.handle;
		}

		internal static void StopCoroutines (MonoBehaviour owner, string name)
		{
			foreach (var r in routines.Where (r => r.owner == (object)owner && (name == null || r.name == name)).ToList ()) End (r);
		}
		static void StopCoroutines (Behaviour b, string name) { if (b is MonoBehaviour m) StopCoroutines (m, name); }

		static void End (Routine r) { r.handle.done = true; routines.Remove (r); }

		static void Resume (Routine r)
		{
			if (r.handle.done) return;
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { End (r); return; }
			if (Time.frameCount < r.frame) return;
			if (r.until >= 0 && Time.timeDouble < r.until - 1e-9) return;
			if (r.www != null && !r.www.isDone) return;
			if (r.other != null && !r.other.done) return;
			Step (r);
		}

		static void Step (Routine r)
		{
			r.until = -1; r.www = null; r.other = null;
			while (r.stack.Count > 0)
			{
				var e = r.stack.Peek ();
				bool more;
				try { more = e.MoveNext (); }
				catch (Exception ex) { Fail (ex); End (r); return; }
				if (r.handle.done) return;
				if (!more) { r.stack.Pop (); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { r.stack.Push (nested); continue; }
				r.frame = Time.frameCount + 1;
				if (y is WaitForSeconds w) r.until = Time.timeDouble + w.seconds;
				else if (y is WWW www) r.www = www;
				else if (y is Coroutine c) r.other = c;
				return;
			}
			End (r);
		}

		// ---- copies and defaults ----

		static bool Serialized (FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized
				&& (f.IsPublic || f.GetCustomAttribute<SerializeField> () != null);
		}

		internal static IEnumerable<FieldInfo> SerializedFields (Type t)
		{
			for (Type x = t; x != null && x != typeof (Object); x = x.BaseType)
				foreach (var f in x.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized (f)) yield return f;
		}

		/// <summary>As Unity fills a new component or asset: "" in strings, empty arrays and lists.</summary>
		internal static void FillDefaults (object o)
		{
			foreach (var f in SerializedFields (o.GetType ()))
			{
				if (f.GetValue (o) != null) continue;
				Type t = f.FieldType;
				if (t == typeof (string)) f.SetValue (o, string.Empty);
				else if (t.IsArray) f.SetValue (o, Array.CreateInstance (t.GetElementType (), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) f.SetValue (o, Activator.CreateInstance (t));
			}
		}

		internal static Object Instantiate (Object original)
		{
			if (original is Component comp) return ((GameObject)Instantiate (comp.gameObject)).GetComponent (comp.GetType ());
			// Anything but a GameObject or a component, such as a ScriptableObject asset, comes
			// back as the same instance, where Unity's Instantiate returns a copy.
			if (!(original is GameObject src)) return original;
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			bool was = Building; Building = true;
			GameObject copy;
			try
			{
				copy = CloneTree (src, null, map);
				foreach (var pair in map.ToList ())
					if (pair.Key is Component s && !(s is Transform)) CopyFields (s, pair.Value, map);
			}
			finally { Building = was; }
			copy.name = src.name + "(Clone)";
			if (!Building) foreach (var g in Subtree (copy).ToList ()) WakeNew (g);
			return copy;
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject (src.name) { tag = src.tag, layer = src.layer, activeSelfField = src.activeSelfField };
			map [src] = g; map [src.transform] = g.transform;
			g.transform.SetParentRaw (parent);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where (c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.Attach (g);
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				g.components.Add (n);
				map [c] = n;
			}
			foreach (var child in src.transform.children) CloneTree (child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields (object src, object dst, Dictionary<object, object> map)
		{
			foreach (var f in SerializedFields (src.GetType ())) f.SetValue (dst, Remap (f.GetValue (src), map));
		}

		static object Remap (object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue (v, out var m)) return m;
			if (v is Array a)
			{
				var n = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue (Remap (a.GetValue (i), map), i);
				return n;
			}
			if (v is IList l && v.GetType ().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance (v.GetType ());
				foreach (var x in l) n.Add (Remap (x, map));
				return n;
			}
			// Any other reference stays shared with the original, including an instance of a plain
			// serializable class, which Unity copies by value.
			return v;
		}
	}
}
