// Test helper: a fresh engine, the host's scenes, and the host's commands.
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter ();

	protected Play ()
	{
		Engine.Reset (typeof (GameController).Assembly, typeof (Scenes).Assembly);
		ObjExporter.Folder = Path.GetTempPath ();
		Console.SetOut (output);
	}

	public void Dispose () { Console.SetOut (console); }

	/// <summary>The host's start: scenes registered, Menu loaded.</summary>
	protected void StartHost () { Host.Start (); Engine.Frame (); }

	/// <summary>Runs host commands, one a line; returns what they printed. Each object must be there.</summary>
	protected string Do (params string[] commands)
	{
		string printed = Run (commands);
		Assert.DoesNotContain ("no such object", printed);
		Assert.Empty (Engine.Errors);
		return printed;
	}

	protected string Run (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (var c in commands) Host.Run (c);
		return output.ToString ().Substring (from);
	}

	protected const string Truck = "Truck/Vehicle_1(Clone)", Engine1 = Truck + "/engine";

	/// <summary>From the menu to the Game scene: the first vehicle, a mode card, a level of its list.</summary>
	protected void ToGame (string mode = "Day", int level = 1)
	{
		StartHost ();
		Do ("click CarSelection/Play", "call ModeSelection/ModeScroll/" + mode + " PlayClicked",
			"click LevelSelection/" + (mode == "Exam" ? "ExamList/" : "LevelList/Grid/") + level, "wait 0.1");
		Assert.Equal ("Game", Application.loadedLevelName);
	}

	/// <summary>The bus stands in position at a stop of a route (both Objective triggers entered).</summary>
	protected void EnterStop (int route, int stop)
	{
		string mark = "Levels/Route_" + route + "/Stop_" + stop + "/Mark/";
		Do ("enter " + Engine1 + " " + mark + "Objective1", "enter " + Engine1 + " " + mark + "Objective2");
	}

	protected static T Load<T> (string path) where T : Object { return Resources.Load<T> (path); }
	protected static T Get<T> (string path) where T : Component { return GameObject.Find (path).GetComponent<T> (); }
	protected static bool Active (string path) { return GameObject.Find (path) != null; }
	protected static string Text (string path) { return Get<UILabel> (path).text; }
	protected static int Coins { get { return MGPaymentSystem.getInstance ().getCoins (); } }
}
