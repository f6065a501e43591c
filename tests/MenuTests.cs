// Progress and the menus: trucks, modes, levels.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu through host commands and checks what each screen shows: the truck carousel, the
/// mode cards of the current truck, the level and exam lists, and the move into the Game scene.
/// Unlock state and progress come from PlayerPrefs keys read through the asset properties. A key
/// written before a screen reopens therefore changes what it shows, and asset fields set in the
/// Game scene are read again after Menu reloads. Tests that use screens call StartHost or ToGame
/// first, while those on assets alone load them with Resources and need no scene.
/// </summary>
public class MenuTests : Play
{
	[Fact]
	public void PickAVehicle ()
	{
		StartHost ();
		// With no prefs set, the first truck is unlocked, so Play and the upgrade button show and
		// Unlock stays hidden.
		Assert.Equal ("City Bus", Text ("CarSelection/VehicleName"));
		Assert.True (Active ("CarSelection/Play"));
		Assert.False (Active ("CarSelection/Unlock"));
		Assert.True (Active ("CarSelection/UpgradeList/UpgradeButton"));

		// ShowNext moves to the locked second truck: its price replaces Play and upgrades, and
		// only its own model is shown.
		Do ("call CarSelection ShowNext");
		Assert.Equal ("School Bus", Text ("CarSelection/VehicleName"));
		Assert.False (Active ("CarSelection/Play"));
		Assert.Equal ("1000", Text ("CarSelection/Unlock/Price"));
		Assert.False (Active ("CarSelection/UpgradeList/UpgradeButton"));
		Assert.True (Active ("CarSelection/Vehicles/Vehicle_2"));
		Assert.False (Active ("CarSelection/Vehicles/Vehicle_1"));

		// Two steps back from the second truck pass the first and wrap to the last, priced 8000;
		// one step forward then wraps back to the first.
		Do ("call CarSelection ShowPrev", "call CarSelection ShowPrev");
		Assert.Equal ("Articulated Bus", Text ("CarSelection/VehicleName"));
		Assert.Equal ("8000", Text ("CarSelection/Unlock/Price"));
		Do ("call CarSelection ShowNext");
		Assert.Equal ("City Bus", Text ("CarSelection/VehicleName"));
		// Assert.Same checks that currentTruck is the very object Resources returns for that path.
		Assert.Same (Load<SingleTruck> ("Trucks/Vehicle_1"), ScreenController.getInstance ().currentTruck);
	}

	[Fact]
	public void ChooseAMode ()
	{
		StartHost ();
		Do ("click CarSelection/Play");
		Assert.True (Active ("ModeSelection/ModeScroll/Day/Play"));
		Assert.True (Active ("ModeSelection/ModeScroll/Day/SunActive"));
		Assert.Equal (Color.white, Get<UILabel> ("ModeSelection/ModeScroll/Day/Header").color);
		// A locked card hides Play and shows its price and an inactive icon instead.
		Assert.False (Active ("ModeSelection/ModeScroll/Rain/Play"));
		Assert.True (Active ("ModeSelection/ModeScroll/Rain/RainInactive"));
		Assert.Equal ("500", Text ("ModeSelection/ModeScroll/Rain/Buy/Price"));
		Assert.False (Active ("ModeSelection/ModeScroll/Exam/SunInactive"));

		// The page arrows and markers follow the centred card.
		Assert.False (Active ("ModeSelection/Left"));
		Assert.Equal ("page_active", Get<UISprite> ("ModeSelection/Pagination/Page1").spriteName);
		// Two NextPage calls centre the third card: Left appears, Right goes since it is the last,
		// and the active marker moves from Page1 to Page3.
		Do ("call ModeSelection/ModeScroll NextPage", "call ModeSelection/ModeScroll NextPage");
		Assert.True (Active ("ModeSelection/Left"));
		Assert.False (Active ("ModeSelection/Right"));
		Assert.Equal ("page_inactive", Get<UISprite> ("ModeSelection/Pagination/Page1").spriteName);
		Assert.Equal ("page_active", Get<UISprite> ("ModeSelection/Pagination/Page3").spriteName);

		// Another truck's cards show that truck's modes.
		PlayerPrefs.SetInt ("mode_rain_2", 1);
		// Both keys are needed: a locked truck offers no Play button, and the truck's own rain key
		// opens the card, which is read again when the screen reopens.
		PlayerPrefs.SetInt ("vehicle_2", 1);
		Do ("click ModeSelection/Close", "call CarSelection ShowNext", "click CarSelection/Play");
		Assert.True (Active ("ModeSelection/ModeScroll/Rain/Play"));

		// PlayClicked stores the card's mode for truck 2, closes mode selection and opens the
		// level list with that mode's header and art.
		Do ("call ModeSelection/ModeScroll/Rain PlayClicked");
		Assert.Same (Load<SingleMode> ("Modes/Rain_2"), ScreenController.getInstance ().currentMode);
		Assert.False (Active ("ModeSelection"));
		Assert.Equal ("Rain route", Text ("LevelSelection/Header"));
		Assert.True (Active ("LevelSelection/Rain"));
	}

	[Fact]
	public void ChooseALevel ()
	{
		StartHost ();
		Do ("click CarSelection/Play", "call ModeSelection/ModeScroll/Day PlayClicked");
		// Level 1 is open and shows its number and passenger count; level 2 is locked and laid out
		// at y −100 in the grid.
		Assert.Equal ("1", Text ("LevelSelection/LevelList/Grid/1/Number"));
		Assert.Equal ("10", Text ("LevelSelection/LevelList/Grid/1/Passengers"));
		Assert.False (Active ("LevelSelection/LevelList/Grid/1/Locked"));
		Assert.True (Active ("LevelSelection/LevelList/Grid/2/Locked"));
		Assert.Equal (new Vector3 (0, -100, 0), GameObject.Find ("LevelSelection/LevelList/Grid/2").transform.localPosition);

		// A locked level only raises the popup, and the scene stays Menu.
		Do ("click LevelSelection/LevelList/Grid/2");
		Assert.True (Active ("LevelLockedPopup/Popup"));
		Assert.Equal ("Menu", Application.loadedLevelName);

		// An open level goes through preGame, which hands on to Game within 0.1 s; the spawned
		// truck stands at (100, 0, 0) and holds the selected truck asset.
		Do ("click LevelSelection/LevelList/Grid/1");
		Assert.Equal ("preGame", Application.loadedLevelName);
		Do ("wait 0.1");
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.Equal (new Vector3 (100, 0, 0), GameObject.Find (Truck).transform.position);
		Assert.Same (Load<SingleTruck> ("Trucks/Vehicle_1"), Get<Vehicle> (Truck).truckObject);
	}

	[Fact]
	public void AnExamModeUsesTheExamItems ()
	{
		StartHost ();
		// The exam mode hides the level grid and sun art and uses ExamList, whose item names need
		// not match their shown numbers: item 8 reads 2. Item 7 loads Game with route 7's stops.
		Do ("click CarSelection/Play", "call ModeSelection/ModeScroll/Exam PlayClicked");
		Assert.False (Active ("LevelSelection/LevelList"));
		Assert.False (Active ("LevelSelection/Sun"));
		Assert.Equal ("2", Text ("LevelSelection/ExamList/8/Number"));
		Do ("click LevelSelection/ExamList/7", "wait 0.1");
		Assert.True (Active ("Levels/Route_7/Stop_1"));
	}

	[Fact]
	public void ProgressSurvivesLeavingTheScenes ()
	{
		ToGame ();
		// Fields set on loaded assets in Game must survive loading Menu: level 2 shows unlocked
		// with two of three stars, the setters write their keys, and one ScreenController remains.
		var level = Load<SingleLevel> ("Levels/Level_2");
		level.unlocked = true;
		level.stars = 2;
		Load<SingleTruck> ("Trucks/Vehicle_1").engineLevel = 3;
		Do ("load Menu", "click CarSelection/Play", "call ModeSelection/ModeScroll/Day PlayClicked");
		Assert.False (Active ("LevelSelection/LevelList/Grid/2/Locked"));
		Assert.True (Active ("LevelSelection/LevelList/Grid/2/Stars/Star2"));
		Assert.False (Active ("LevelSelection/LevelList/Grid/2/Stars/Star3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("level_2_stars"));
		Assert.Equal (3, PlayerPrefs.GetInt ("truck_1_engine"));
		Assert.Single (Object.FindObjectsOfType (typeof (ScreenController)));
	}

	[Fact]
	public void UnlockStatesFollowTheInappKeys ()
	{
		// With no scene, unlock state rests on the assets and their keys alone; setting unlocked
		// on a truck writes its key.
		var bus = Load<SingleTruck> ("Trucks/Vehicle_1");
		var coach = Load<SingleTruck> ("Trucks/Vehicle_3");
		Assert.True (bus.unlocked);
		Assert.False (coach.unlocked);
		coach.unlocked = true;
		Assert.True (PlayerPrefs.HasKey ("vehicle_3"));

		var rain = Load<SingleMode> ("Modes/Rain_1");
		Assert.True (Load<SingleMode> ("Modes/Day_1").unlocked);
		Assert.False (rain.unlocked);
		Assert.False (Load<SingleMode> ("Modes/Rain_3").unlocked);
		rain.unlocked = true;
		Assert.True (rain.unlocked);

		Assert.True (Load<SingleLevel> ("Levels/Level_4").unlocked);
		Assert.False (Load<SingleLevel> ("Levels/Level_5").unlocked);
	}

	[Fact]
	public void NextLevelEndsWithTheMode ()
	{
		StartHost ();
		var day = Load<SingleMode> ("Modes/Day_1");
		// getNextLevel reads currentLevel from ScreenController: after level 2 it gives level 3,
		// and after level 3, the day mode's last, it gives null.
		ScreenController.getInstance ().currentLevel = Load<SingleLevel> ("Levels/Level_2");
		Assert.Same (Load<SingleLevel> ("Levels/Level_3"), day.getNextLevel ());
		ScreenController.getInstance ().currentLevel = Load<SingleLevel> ("Levels/Level_3");
		Assert.Null (day.getNextLevel ());
	}

	[Fact]
	public void PassengersPerStopGrowWithThePassengersLevel ()
	{
		var bus = Load<SingleTruck> ("Trucks/Vehicle_1");
		// The count at passengersLevel 2 must be the count at the default level plus twice
		// passengersPerLevel.
		int before = bus.GetPassengersPerStop ();
		bus.passengersLevel = 2;
		Assert.Equal (before + 2 * bus.passengersPerLevel, bus.GetPassengersPerStop ());
	}
}
