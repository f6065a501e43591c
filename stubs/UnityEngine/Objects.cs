// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform): a plain scene graph driven by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Scene objects are kept in Engine's list, and destroying, copying, activation changes,
	/// messages and coroutines are passed on to Engine. An Object counts as null once its destroyed
	/// flag is set, so == null and the bool conversion treat destroyed objects as Unity does.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b) { return IsNull (a) || IsNull (b) ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return ReferenceEquals (this, o) || (o == null && destroyed); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		public static void Destroy (Object o) { Engine.Destroy (o); }
		public static void DontDestroyOnLoad (Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// Unity acts only on root objects, while this marks the root of whatever hierarchy the
			// given object or component belongs to.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components)
				.Where (c => type.IsInstanceOfType (c)).ToList ();
			Array a = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue (found [i], i);
			return (Object[])a;
		}
		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }
		public static Object Instantiate (Object original) { return Engine.Instantiate (original); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T> () where T : ScriptableObject { return (T)CreateInstance (typeof (T)); }
		public static ScriptableObject CreateInstance (Type t) { var o = (ScriptableObject)Activator.CreateInstance (t, true); Engine.FillDefaults (o); return o; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfField = true, isAsset, keep;
		public Transform transform { get; private set; }
		/// <summary>
		/// Any string is accepted, while Unity throws when the tag is not defined in its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// No range check here, while Unity rejects layers outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, false) { }
		internal GameObject (string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform ();
			transform.Attach (this);
			components.Add (transform);
			if (!asset) Engine.Objects.Add (this);
		}

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }
		public void SetActive (bool value)
		{
			if (activeSelfField == value) return;
			Engine.ChangeActivity (this, () => activeSelfField = value);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			Engine.FillDefaults (c);
			c.Attach (this);
			components.Add (c);
			if (activeInHierarchy && !isAsset && !Engine.Building) Engine.Wake (c);
			return c;
		}
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c)); }
		public T[] GetComponents<T> () { return components.Where (c => !c.destroyed).OfType<T> ().ToArray (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			return Engine.Subtree (this).Where (g => includeInactive || g.activeInHierarchy)
				.SelectMany (g => g.components).Where (c => !c.destroyed).OfType<T> ().ToArray ();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public void SendMessage (string method) { Engine.SendMessage (this, method, false, null); }
		public void SendMessage (string method, object value) { Engine.SendMessage (this, method, true, value); }
		/// <summary>
		/// The options argument is ignored, so every option gives the same result, unlike Unity,
		/// which logs an error under RequireReceiver when nothing handles the message.
		/// </summary>
		public void SendMessage (string method, object value, SendMessageOptions options) { Engine.SendMessage (this, method, true, value); }
		public void SendMessage (string method, SendMessageOptions options) { Engine.SendMessage (this, method, false, null); }

		/// <summary>A name, or a path "A/B/C", among the active objects.</summary>
		public static GameObject Find (string name) { return Engine.Find (name); }
	}

	public class Component : Object
	{
		GameObject _gameObject;
		internal void Attach (GameObject go) { _gameObject = go; }
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public T GetComponent<T> () { return _gameObject.GetComponent<T> (); }
		public Component GetComponent (Type t) { return _gameObject.GetComponent (t); }
		public T[] GetComponents<T> () { return _gameObject.GetComponents<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T> (includeInactive); }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public void SendMessage (string method) { _gameObject.SendMessage (method); }
		public void SendMessage (string method, object value) { _gameObject.SendMessage (method, value); }
	}

	public class Behaviour : Component
	{
		internal bool awoken, started;
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject != null && gameObject.activeInHierarchy)
					Engine.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine { internal bool done; }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			var m = Engine.FindMethods (GetType (), methodName).FirstOrDefault ();
			if (m == null) { Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke (this, value == null ? null : new [] { value });
			return Engine.StartCoroutine (this, e, methodName);
		}
		public void StopCoroutine (string methodName) { Engine.StopCoroutines (this, methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				// Only world position and rotation are kept across a reparent, and localScale
				// stays as it was, whereas Unity's parent setter also adjusts localScale to keep
				// the world scale.
				Vector3 p = position; Quaternion r = rotation;
				Engine.ChangeActivity (gameObject, () => {
					if (_parent != null) _parent.children.Remove (this);
					_parent = value;
					if (value != null) value.children.Add (this);
				});
				position = p; rotation = r;
			}
		}
		internal void SetParentRaw (Transform p) { _parent = p; if (p != null) p.children.Add (this); }
		public void SetParent (Transform p) { parent = p; }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children [i]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint (localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 d = Quaternion.Inverse (_parent.rotation) * (value - _parent.position);
				Vector3 s = _parent.lossyScale;
				localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}
		public Vector3 TransformPoint (Vector3 p) { return localToWorldMatrix.MultiplyPoint (p); }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS (position, rotation, lossyScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void LookAt (Transform target) { if (target != null) LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position, Vector3.up); }
	}
}
