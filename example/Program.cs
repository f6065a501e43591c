// The host: plays Unity's part. It registers the scene builders, loads Menu, then runs one command
// a line from the file named on the command line or from standard input ('#' starts a comment).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Commands come from the file named by the first argument, or from standard input when there
	/// is none, until input ends or Engine.QuitRequested becomes true; the exit code is 0 in every
	/// case.
	/// </summary>
	public static int Main (string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader (args [0]) : Console.In;
		Start ();
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine ()) != null) Run (line);
		return 0;
	}

	/// <summary>
	/// The scene builders are registered before the first load, and one frame then passes, as Run
	/// does after each command.
	/// </summary>
	public static void Start ()
	{
		Scenes.Register ();
		Engine.LoadScene ("Menu");
		Engine.Frame ();
	}

	/// <summary>
	/// Runs one command, then one frame passes (as between two touches), except after the commands
	/// that only look. An unknown command or object is reported in one line.
	/// </summary>
	public static void Run (string line)
	{
		// Text after the first '#' is dropped, and the null separator splits on whitespace with
		// runs collapsed: "click  Menu/Play # go" gives the words click and Menu/Play.
		int hash = line.IndexOf ('#');
		var w = (hash >= 0 ? line.Substring (0, hash) : line).Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w [0])
			{
			case "load": Application.LoadLevel (w [1]); break;
			case "click": Find (w [1]).SendMessage ("OnClick"); break;
			case "press":
				// The point is used only when both coordinates follow the name; "press Knob 10"
				// has three words and presses at (0, 0).
				UICamera.Press (Find (w [1]), w.Length > 3 ? new Vector2 (F (w [2]), F (w [3])) : new Vector2 (0, 0)); break;
			case "drag": UICamera.Drag (new Vector2 (F (w [1]), F (w [2]))); break;
			case "release": UICamera.Release (Find (w [1])); break;
			case "call":
				// With a fourth word, its value typed by Arg goes with the message; any words
				// after it are ignored.
				if (w.Length > 3) Find (w [1]).SendMessage (w [2], Arg (w [3])); else Find (w [1]).SendMessage (w [2]);
				break;
			// The key name is matched ignoring case; an unknown name throws ArgumentException,
			// which is reported as a bad argument.
			case "key": Engine.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), w [1], true)); break;
			// Returns before the Engine.Frame call below, so the only time that passes is what
			// Engine.Run is given.
			case "wait": Engine.Run (F (w [1])); return;
			case "enter": Engine.Trigger (Find (w [1]), Find (w [2]), true); break;
			case "leave": Engine.Trigger (Find (w [1]), Find (w [2]), false); break;
			case "hit": Engine.Collide (Find (w [1]), Find (w [2])); break;
			// "app pause" sends true, and any other word sends false.
			case "app": Engine.Broadcast ("OnApplicationPause", w [1] == "pause"); break;
			case "show": Show (Find (w [1])); return;
			case "screen": Screen (); return;
			case "prefs":
				foreach (var kv in PlayerPrefs.All.OrderBy (k => k.Key, StringComparer.Ordinal)) Console.WriteLine (kv.Key + " = " + Format (kv.Value));
				return;
			default: Console.WriteLine ("unknown command: " + w [0]); return;
			}
			Engine.Frame ();
		}
		catch (MissingObject e) { Console.WriteLine ("no such object: " + e.Message); }
		catch (IndexOutOfRangeException) { Console.WriteLine ("missing argument: " + line.Trim ()); }
		catch (ArgumentException) { Console.WriteLine ("bad argument: " + line.Trim ()); }
	}

	class MissingObject : Exception { public MissingObject (string m) : base (m) { } }

	/// <summary>
	/// The ?? throw turns a failed lookup into a MissingObject carrying the path, which Run reports
	/// as no such object.
	/// </summary>
	static GameObject Find (string path) { return GameObject.Find (path) ?? throw new MissingObject (path); }
	/// <summary>
	/// Parses with the invariant culture, so "1.5" means one and a half whatever the machine's
	/// locale.
	/// </summary>
	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Tries int, then float, then bool, and otherwise keeps the string: "3" gives int 3, "3.5"
	/// float 3.5, "True" bool true, "Day" the string itself.
	/// </summary>
	static object Arg (string s)
	{
		if (int.TryParse (s, out int i)) return i;
		if (float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse (s, out bool b)) return b;
		return s;
	}

	/// <summary>
	/// Joins the names from the root down with '/', e.g. Upgrades/Engine/Slider, the form the
	/// commands pass to Find.
	/// </summary>
	static string Path (GameObject g) { return g.transform.parent == null ? g.name : Path (g.transform.parent.gameObject) + "/" + g.name; }

	/// <summary>Every active UILabel's text, by path: the screen as text.</summary>
	static void Screen ()
	{
		foreach (var label in Object.FindObjectsOfType (typeof (UILabel)).Cast<UILabel> ())
			Console.WriteLine (Path (label.gameObject) + ": " + label.text);
	}

	/// <summary>Like the editor's inspector: whether the object is active, and its components' public fields and properties.</summary>
	static void Show (GameObject g)
	{
		Console.WriteLine (Path (g) + (g.activeInHierarchy ? " (active)" : " (inactive)"));
		foreach (var c in g.GetComponents<Component> ())
		{
			// Transforms and labels get one summary line each and skip the reflection below.
			if (c is Transform t) { Console.WriteLine ("  Transform position " + t.position); continue; }
			if (c is UILabel l) { Console.WriteLine ("  UILabel \"" + l.text + "\""); continue; }
			Console.WriteLine ("  " + c.GetType ().Name);
			var type = c.GetType ();
			// The walk climbs from the component's own class up to, but not including,
			// MonoBehaviour (or Component for other types), so engine base members are left out;
			// DeclaredOnly lists each member once, at the class that declares it.
			var stop = typeof (MonoBehaviour).IsAssignableFrom (type) ? typeof (MonoBehaviour) : typeof (Component);
			for (var x = type; x != stop && x != null; x = x.BaseType)
			{
				foreach (var f in x.GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					Console.WriteLine ("    " + f.Name + " = " + Format (f.GetValue (c)));
				// Indexers and properties without a getter are skipped; a getter that throws
				// arrives wrapped in TargetInvocationException, and its property is left out.
				foreach (var p in x.GetProperties (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where (p => p.GetIndexParameters ().Length == 0 && p.CanRead))
				{
					object v;
					try { v = p.GetValue (c); } catch (TargetInvocationException) { continue; }
					Console.WriteLine ("    " + p.Name + " = " + Format (v));
				}
			}
		}
	}

	static string Format (object v)
	{
		// The second test uses UnityEngine.Object's own ==, so an engine object that compares
		// equal to null prints null instead of reaching u.name below.
		if (v == null || (v is Object o && o == null)) return "null";
		if (v is float f) return f.ToString (CultureInfo.InvariantCulture);
		// Strings are matched before IEnumerable, which they also implement, so they print quoted
		// rather than as a list of characters.
		if (v is string s) return "\"" + s + "\"";
		if (v is Object u) return u.name;
		// Elements are formatted recursively: an int array {1, 2} prints as [1, 2].
		if (v is IEnumerable e) return "[" + string.Join (", ", e.Cast<object> ().Select (Format)) + "]";
		return v.ToString ();
	}
}
