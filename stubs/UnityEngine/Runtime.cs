// Stand-in for the Unity engine's runtime services: Time, Input, PlayerPrefs (in memory), Debug
// (a line on standard output), Application (Android; LoadLevel at the end of the frame), WWW (a real
// HTTP GET with HttpClient), and the attributes and enums the game's code names.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeDouble;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)timeDouble; } }
		public static int frameCount { get; private set; }
		/// <summary>
		/// deltaTime here is Engine.FrameStep times timeScale, a fixed step, unlike Unity, where it
		/// is the measured time of the last frame.
		/// </summary>
		internal static void Advance () { frameCount++; deltaTime = Engine.FrameStep * timeScale; timeDouble += deltaTime; }
		internal static void Reset () { timeDouble = 0; timeScale = 1; deltaTime = 0; frameCount = 0; }
	}

	public enum KeyCode { None, Space, Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKeyUp (KeyCode key) { return Engine.currentKey == key; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
		/// <summary>
		/// Writes nothing in this stub, unlike Unity, which saves the prefs to disk. Values live
		/// only in this process's memory.
		/// </summary>
		public static void Save () { }
		public static void SetInt (string key, int v) { values [key] = v; }
		public static void SetFloat (string key, float v) { values [key] = v; }
		public static int GetInt (string key, int def = 0) { return values.TryGetValue (key, out var v) && v is int i ? i : def; }
		public static float GetFloat (string key, float def = 0) { return values.TryGetValue (key, out var v) && v is float f ? f : def; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message == null ? "Null" : message.ToString ()); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }
		public static void CaptureScreenshot (string file) { Debug.Log ("CaptureScreenshot: " + file); }
		public static void Quit () { Debug.Log ("Application.Quit"); Engine.QuitRequested = true; }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (5) };
		readonly Task<string> task;
		public WWW (string url)
		{
			task = Task.Run (async () => {
				var r = await client.GetAsync (url);
				r.EnsureSuccessStatusCode ();
				return await r.Content.ReadAsStringAsync ();
			});
		}
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException ().Message : null; } }
		public string text { get { return task.IsCompletedSuccessfully ? task.Result : string.Empty; } }
	}

	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds (float s) { seconds = s; } }
	public sealed class WaitForEndOfFrame { }

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
