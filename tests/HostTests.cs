// The host: a script of commands played from a file.
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests : Play
{
	[Fact]
	public void AScriptPlaysFromTheMenuToTheFirstStop ()
	{
		// Host.Main takes the script as a file path. The lines go from car selection through
		// boarding at stop 1, then list the screen and the prefs.
		string file = Path.GetTempFileName ();
		File.WriteAllLines (file, new [] {
			"call CarSelection ShowNext   # the School Bus",
			"show CarSelection/Unlock",
			"call CarSelection ShowPrev",
			"click CarSelection/Play",
			"call ModeSelection/ModeScroll/Day PlayClicked",
			"click LevelSelection/LevelList/Grid/1",
			"wait 0.2",
			"key Space",
			"enter Truck/Vehicle_1(Clone)/engine Levels/Route_1/Stop_1/Mark/Objective1",
			"enter Truck/Vehicle_1(Clone)/engine Levels/Route_1/Stop_1/Mark/Objective2",
			"wait 3.5",
			"screen",
			"prefs",
		});
		// A finished script returns 0, the captured output holds the listings, and no error is
		// recorded.
		Assert.Equal (0, Host.Main (new [] { file }));
		string log = output.ToString ();
		Assert.Contains ("CarSelection/Unlock (active)\n  Transform position", log);
		Assert.Contains ("    inapp = Vehicle_2\n", log);
		Assert.Contains ("GameUIController/Passengers/Total: 5\n", log);
		Assert.Contains ("tutorial_Normal = 1\n", log);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void UnknownCommandsAndObjectsAreReportedAndTheRunGoesOn ()
	{
		StartHost ();
		// Each bad line is reported, and the run continues, as the later screen listing shows.
		string log = Run ("fly away", "click Nowhere", "call", "screen");
		Assert.Contains ("unknown command: fly\n", log);
		Assert.Contains ("no such object: Nowhere\n", log);
		Assert.Contains ("missing argument: call\n", log);
		Assert.Contains ("CarSelection/VehicleName: City Bus\n", log);
	}
}
