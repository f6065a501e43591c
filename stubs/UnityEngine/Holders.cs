// Stand-in for the parts of the Unity engine that the game only sets and reads: audio, animation,
// cameras, physics bodies and colliders, meshes, lightmaps, screen and device info. Plain holders,
// with the little behaviour the game relies on (AudioSource plays, Mesh.CombineMeshes joins meshes,
// Rigidbody.AddForce changes the velocity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// AudioClip, Texture2D, Sprite and LightProbes carry no data; the other types mostly keep what
	/// is set on them, with no engine running audio, animation or physics behind them.
	/// </summary>
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public int playCount { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called, whereas in Unity it turns false once the clip
		/// finishes.
		/// </summary>
		public void Play () { isPlaying = true; playCount++; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip c) { isPlaying = true; playCount++; lastOneShot = c; }
		public AudioClip lastOneShot { get; private set; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Rewind () { }
		public void Sample () { }
	}

	public class Animator : Behaviour
	{
		public void Play (int state) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public class Camera : Behaviour
	{
		/// <summary>A flat screen: the ray starts at the screen point and looks forward.</summary>
		public Ray ScreenPointToRay (Vector3 p) { return new Ray (new Vector3 (p.x, p.y, 0), Vector3.forward); }
	}

	public class Collider : Component { public bool enabled = true; public bool isTrigger; }

	public class Collision
	{
		public Collision (Collider c) { collider = c; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public override string ToString () { return "Collision with " + gameObject.name; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
		/// <summary>
		/// Velocity changes at once by force times deltaTime with no mass, while Unity's default
		/// force mode divides by the body's mass and applies it in the physics step.
		/// </summary>
		public void AddForce (Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public class CharacterJoint : Component { public Rigidbody connectedBody; public Vector3 connectedAnchor; }

	public class Renderer : Component { public bool enabled = true; }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public void CombineMeshes (CombineInstance[] combine)
		{
			var v = new List<Vector3> (); var t = new List<int> ();
			foreach (var c in combine.Where (c => c.mesh != null))
			{
				int b = v.Count;
				v.AddRange (c.mesh.vertices.Select (x => c.transform.MultiplyPoint (x)));
				t.AddRange (c.mesh.triangles.Select (i => i + b));
			}
			vertices = v.ToArray (); triangles = t.ToArray ();
		}
	}

	public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } } }

	public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; }

	public class Texture2D : Object { }
	public class Sprite : Object { }
	public class LightProbes : Object { }
	public class LightmapData { public Texture2D lightmapFar; }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightProbes lightProbes;
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public static class Screen { public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft; }

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Host"; } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString (); } }
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes >> 20); } }
	}

	public static class Physics { public static void IgnoreLayerCollision (int a, int b) { } }

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "StreetCollider" };
		public static int NameToLayer (string n) { return Array.IndexOf (names, n); }
	}

	public static class AndroidJNI { public static int AttachCurrentThread () { return 0; } }
}
