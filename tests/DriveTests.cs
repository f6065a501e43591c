// Driving a level in the Game scene.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the Game scene through the Play helpers and steps it with Do commands. The
/// assertions record behaviour the game must keep when it is changed.
/// </summary>
public class DriveTests : Play
{
	/// <summary>
	/// These call getInstance on every read, so they follow whichever controller is current after a
	/// restart or a level change.
	/// </summary>
	static GameController Game { get { return GameController.getInstance (); } }
	static GameController.status Status { get { return Game.getStatus (); } }

	[Fact]
	public void StartARun ()
	{
		var bus = Load<SingleTruck> ("Trucks/Vehicle_1");
		// The truck asset is cached, so these levels reach the scene loaded next. Engine level 2
		// becomes a power multiplier of 2, handling level 3 a front steering angle of 50, and
		// protection level 1 one allowed collision.
		bus.engineLevel = 2; bus.handlingLevel = 3; bus.protectionLevel = 1;
		ToGame ();
		Assert.Equal (GameController.status.START, Status);
		Assert.True (Active ("Tutorial/Normal"));
		Assert.False (Active ("Rain"));
		Assert.Equal (1f, Get<CarDynamics> (Engine1).physicMaterials [0].grip);
		Assert.Equal ("00:01:30", Text ("GameUIController/Timer"));
		// The body is kinematic before Space and not after it, so the bus is held still until the
		// run starts.
		Assert.True (Get<Rigidbody> (Engine1).isKinematic);

		Do ("key Space");
		Assert.Equal (GameController.status.RUNNING, Status);
		Assert.Equal (2f, Get<Drivetrain> (Engine1).powerMultiplier);
		Assert.Equal (50f, Get<Axles> (Engine1).frontAxle.maxSteeringAngle);
		Assert.Equal (1, Get<Vehicle> (Truck).collisionAllowed);
		Assert.False (Get<Rigidbody> (Engine1).isKinematic);
		Do ("call " + Truck + " stopEngine");
		Assert.False (Get<Drivetrain> (Engine1).engineRunning);
	}

	[Fact]
	public void ARainRunHasRainAndLessGrip ()
	{
		PlayerPrefs.SetInt ("mode_rain_1", 1);
		PlayerPrefs.SetInt ("tutorial_Weather", 1);
		// With both prefs at 1, the run shows rain, lowers grip from 1 to 0.8 and keeps the
		// weather tutorial hidden.
		ToGame ("Rain", 4);
		Assert.True (Active ("Rain"));
		Assert.Equal (0.8f, Get<CarDynamics> (Engine1).physicMaterials [0].grip);
		Assert.False (Active ("Tutorial/Weather"));
	}

	[Fact]
	public void DriveWithTheControls ()
	{
		ToGame ();
		var car = Get<MobileCarController> (Engine1);
		Assert.True (Active ("Controlls/Right"));
		Do ("key Space", "call Controlls setThrottle", "call Controlls setHandBrake");
		Assert.True (car.throttle && car.handBrake);
		// Steering eases in: after 0.1 s held left, the value lies between -0.5 and -0.01, and
		// after another 0.1 s it is further left. Released, it is back to 0 within 2 s.
		Do ("call Controlls setSteerLeft", "wait 0.1");
		float left = car.getSteerValue ();
		Assert.InRange (left, -0.5f, -0.01f);
		Do ("wait 0.1");
		Assert.True (car.getSteerValue () < left);
		Do ("call Controlls unsetSteerLeft", "wait 2");
		Assert.Equal (0f, car.getSteerValue ());
		Do ("call Controlls setSteerRight", "wait 1");
		Assert.True (car.getSteerValue () > 0);
		Do ("call Controlls setSteerLeft", "call Controlls unsetSteerRight", "wait 1"); // left still held
		Assert.True (car.getSteerValue () < -0.3f);

		// Each press after a release toggles the gear. In reverse, the handle sits near -23 in
		// local y, checked to one decimal place.
		Do ("press Controlls/GearShift", "wait 0.3");
		Assert.False (car.forward);
		Assert.Equal (-23f, GameObject.Find ("Controlls/GearShift/Handle").transform.localPosition.y, 1);
		Do ("release Controlls/GearShift", "press Controlls/GearShift", "wait 0.3");
		Assert.True (car.forward);
		// Hidden and shown again in reverse: the lever starts forward, and the next press reverses.
		var lever = GameObject.Find ("Controlls/GearShift");
		Do ("release Controlls/GearShift", "press Controlls/GearShift", "wait 0.3");
		NGUITools.SetActive (lever, false);
		NGUITools.SetActive (lever, true);
		Assert.True (car.forward);
		Do ("release Controlls/GearShift", "press Controlls/GearShift", "wait 0.3");
		Assert.False (car.forward);
	}

	[Fact]
	public void TheSteeringWheelFollowsTheDrag ()
	{
		Controllers.setController (Controllers.controllerTypes.WHEEL);
		ToGame ();
		var car = Get<MobileCarController> (Engine1);
		Assert.True (Active ("Controlls/Wheel/SteeringWheel"));
		// With the wheel controller chosen before loading, dragging the wheel steers. Released,
		// the wheel brings the value back to 0 within 5 s.
		Do ("key Space", "press Controlls/Wheel/SteeringWheel 1 -10", "drag 10 -10", "drag 10 0");
		Assert.True (car.getSteerValue () < 0); // up the wheel's right side: anticlockwise, a left turn
		Do ("release Controlls/Wheel/SteeringWheel", "wait 5");
		Assert.Equal (0f, car.getSteerValue ());
	}

	[Fact]
	public void ServeTheStopsToAWin ()
	{
		ToGame ();
		Do ("key Space", "wait 0.5");
		Assert.True (Active ("GameUIController/ProgressBar"));
		Assert.Equal (new Vector3 (0, 0, 1), GameObject.Find (Truck + "/arrow").transform.forward);
		// After 3.5 s at stop 1, the total reads 5, stop 1 is hidden, stop 2 is shown and the
		// status is RUNNING again.
		EnterStop (1, 1);
		Assert.Equal (GameController.status.ONPOSITION, Status);
		Assert.True (Active ("GameUIController/OnPosition"));
		Assert.True (Active ("Levels/Route_1/Stop_1/Passengers"));
		Do ("wait 3.5");
		Assert.Equal ("5", Text ("GameUIController/Passengers/Total"));
		Assert.False (Active ("Levels/Route_1/Stop_1"));
		Assert.True (Active ("Levels/Route_1/Stop_2"));
		Assert.False (Active ("GameUIController/OnPosition"));
		Assert.Equal (GameController.status.RUNNING, Status);

		EnterStop (1, 2);
		// Serving stop 2 wins: the log names GameWon, three stars and 10 passengers show, Level_1
		// keeps 3 stars and score 10, Level_2 unlocks, rate_wins reaches 1 and time stops.
		Assert.Contains ("GoogleAnalytics: event GameWon", Do ("wait 3.5"));
		Assert.Equal (GameController.status.WON, Status);
		Assert.True (Active ("GameUIController/EndPanel/Won/Star3"));
		Assert.Equal ("10", Text ("GameUIController/EndPanel/Passengers"));
		var level = Load<SingleLevel> ("Levels/Level_1");
		Assert.Equal (3, level.stars);
		Assert.Equal (10, level.score);
		Assert.True (Load<SingleLevel> ("Levels/Level_2").unlocked);
		Assert.Equal (1, PlayerPrefs.GetInt ("rate_wins"));
		Assert.Equal (0f, Time.timeScale);
		Do ("call GameUIController HideEndPanel");
		Assert.False (Active ("GameUIController/EndPanel"));
	}

	[Fact]
	public void LeavingAStopCancelsTheBoarding ()
	{
		ToGame ();
		Do ("key Space");
		EnterStop (1, 1);
		// Leaving Objective2 1 s into boarding cancels it. No passengers are counted even 4 s
		// later, and stop 1 stays active.
		Do ("wait 1", "leave " + Engine1 + " Levels/Route_1/Stop_1/Mark/Objective2");
		Assert.Equal (GameController.status.RUNNING, Status);
		Assert.False (Active ("Levels/Route_1/Stop_1/Passengers"));
		Do ("wait 4");
		Assert.Equal ("0", Text ("GameUIController/Passengers/Total"));
		Assert.True (Active ("Levels/Route_1/Stop_1"));
	}

	[Fact]
	public void APauseAtAStopServesItOnce ()
	{
		ToGame ();
		Do ("key Space");
		EnterStop (1, 1);
		// A pause and resume during boarding still yields 5 passengers, counted once, and moves on
		// to stop 2.
		Do ("wait 1", "click GameUIController/PauseButton", "click GameUIController/Pause/Resume", "wait 4");
		Assert.Equal ("5", Text ("GameUIController/Passengers/Total"));
		Assert.True (Active ("Levels/Route_1/Stop_2"));
		Assert.Equal (GameController.status.RUNNING, Status);
	}

	[Fact]
	public void StarsBlinkAndDropWithTheClock ()
	{
		ToGame ();
		var star = Get<Animation> ("GameUIController/Stars/Star1");
		// Star1 is not yet blinking at 36 s, blinks by 43 s and is gone by 45 s. A win after that
		// stores 2 stars.
		Do ("key Space", "wait 36");
		Assert.False (star.isPlaying);
		Do ("wait 7");
		Assert.True (star.isPlaying);
		Assert.True (Active ("GameUIController/Stars/Star1"));
		Do ("wait 2");
		Assert.False (Active ("GameUIController/Stars/Star1"));
		Assert.True (Active ("GameUIController/Stars/Star2"));
		EnterStop (1, 1);
		Do ("wait 3.5");
		EnterStop (1, 2);
		Do ("wait 3.5");
		Assert.Equal (2, Load<SingleLevel> ("Levels/Level_1").stars);
		Assert.False (Active ("GameUIController/EndPanel/Won/Star3"));
		Assert.True (Active ("GameUIController/EndPanel/Won/Star2"));

		// A later, slower win keeps the best stars.
		Do ("click GameUIController/EndPanel/Restart", "key Space", "wait 70");
		EnterStop (1, 1);
		Do ("wait 3.5");
		EnterStop (1, 2);
		Do ("wait 3.5");
		Assert.Equal (GameController.status.WON, Status);
		Assert.False (Active ("GameUIController/EndPanel/Won/Star2"));
		Assert.Equal (2, Load<SingleLevel> ("Levels/Level_1").stars);
	}

	[Fact]
	public void OutOfTimeShowsTheTimeLostPanel ()
	{
		ToGame ();
		// After 101 s, the 1:30 run is lost on time, and the rescue count shows 0.
		Do ("key Space", "wait 101");
		Assert.Equal (GameController.status.LOST_TIME_ELAPSED, Status);
		Assert.True (Active ("GameUIController/LostTime"));
		Assert.Equal ("0", Text ("GameUIController/LostTime/RescueCount"));
		Do ("call GameUIController HideLostPanel");
		Assert.False (Active ("GameUIController/LostTime"));
	}

	[Fact]
	public void AnExamRunIsLostOutright ()
	{
		PlayerPrefs.SetInt ("mode_exam_1", 1);
		ToGame ("Exam", 7);
		// In Exam mode, a collision goes straight to the lost end panel with no LostCollision
		// panel. After a restart, running out of time does the same instead of showing LostTime.
		Do ("key Space", "hit " + Truck + " Obstacle");
		Assert.False (Active ("GameUIController/LostCollision"));
		Assert.True (Active ("GameUIController/EndPanel/Lost"));

		Do ("click GameUIController/EndPanel/Restart", "key Space", "wait 101");
		Assert.False (Active ("GameUIController/LostTime"));
		Assert.True (Active ("GameUIController/EndPanel/Lost"));
	}

	[Fact]
	public void CollisionsSpendTheProtectionOncePerObject ()
	{
		Load<SingleTruck> ("Trucks/Vehicle_1").protectionLevel = 1;
		ToGame ();
		// With protection level 1, the first hit on the AI car shows the crash icon and stops that
		// car, but the run goes on. A second hit on the same car costs nothing. A hit on the
		// obstacle, a second object, loses the run.
		Do ("key Space", "hit " + Truck + " AIManager/AICar");
		Assert.True (Active ("GameUIController/CrashIcon/Icon"));
		Assert.True (Get<MGAIController> ("AIManager/AICar").stopped);
		Assert.Equal (GameController.status.RUNNING, Status);
		Do ("hit " + Truck + " AIManager/AICar", "wait 2");
		Assert.Equal (GameController.status.RUNNING, Status);
		Assert.False (Active ("GameUIController/CrashIcon/Icon"));
		Do ("hit " + Truck + " Obstacle");
		Assert.Equal (GameController.status.LOST_COLLISION, Status);
		Assert.True (Active ("GameUIController/LostCollision"));
	}

	[Fact]
	public void ContinueAfterALoss ()
	{
		ToGame ();
		MGPaymentSystem.getInstance ().addCoins (300);
		// With 300 coins, the first Rescue click spends them all and shows 25 items. The second
		// click uses one, leaving 24, and resumes with 10 s on the timer.
		Do ("key Space", "wait 101", "click GameUIController/LostTime/Rescue");
		Assert.Equal (0, Coins);
		Assert.Equal ("25", Text ("GameUIController/LostTime/RescueCount"));
		Do ("click GameUIController/LostTime/Rescue");
		Assert.Equal (24, PlayerPrefs.GetInt ("rescue_items"));
		Assert.False (Active ("GameUIController/LostTime"));
		Assert.Equal (GameController.status.RUNNING, Status);
		Assert.Equal ("00:00:10", Text ("GameUIController/Timer"));
		Do ("wait 5");
		Assert.Equal (GameController.status.RUNNING, Status);

		// Watching an ad continues the run after a collision, and again from the LostTime panel 10
		// s later. A later collision followed by GiveUp ends on the lost end panel.
		Do ("hit " + Truck + " Obstacle", "wait 0.2", "click GameUIController/LostCollision/WatchAd");
		Assert.Equal (GameController.status.RUNNING, Status);
		Assert.False (Active ("GameUIController/LostCollision"));
		Do ("wait 10", "click GameUIController/LostTime/WatchAd");
		Assert.Equal (GameController.status.RUNNING, Status);

		Do ("hit " + Truck + " AIManager/AICar", "click GameUIController/LostCollision/GiveUp");
		Assert.True (Active ("GameUIController/EndPanel/Lost"));
		Assert.False (Active ("GameUIController/LostCollision"));
	}

	[Fact]
	public void NoCoinsNoRescue ()
	{
		ToGame ();
		// Without coins, the Rescue click leaves the panel up and never writes rescue_items.
		Do ("key Space", "wait 101", "click GameUIController/LostTime/Rescue");
		Assert.True (Active ("GameUIController/LostTime"));
		Assert.False (PlayerPrefs.HasKey ("rescue_items"));
	}

	[Fact]
	public void RedLightsCostThreeSeconds ()
	{
		ToGame ();
		Do ("key Space");
		float before = Game.time;
		// Light_1's stop line adds 3 s plus one frame's deltaTime to the clock, checked to 3
		// decimals. The red-light notice is gone 3 s later, and Light_1's line is off once Light_2
		// turns red.
		string log = Do ("enter " + Engine1 + " LightsManager/Lights/Light_1/StopLine");
		Assert.Equal (before + 3 + Time.deltaTime, Game.time, 3);
		Assert.True (Active ("GameUIController/RedLight"));
		Assert.False (Active ("LightsManager/Lights/Light_2/StopLine"));
		Do ("wait 3");
		Assert.False (Active ("GameUIController/RedLight"));
		Do ("wait 3");
		Assert.True (Active ("LightsManager/Lights/Light_2/Red"));
		Assert.False (Active ("LightsManager/Lights/Light_1/StopLine"));

		// Crossed along the line's right axis: the right way, no cost.
		before = Game.time;
		log = Do ("enter " + Engine1 + " LightsManager/Lights/Light_2/StopLine");
		// This crossing logs NOPE, and the clock gains only the frame's deltaTime.
		Assert.Contains ("NOPE", log);
		Assert.Equal (before + Time.deltaTime, Game.time, 3);
	}

	[Fact]
	public void PauseAndResume ()
	{
		ToGame ();
		// Pausing logs GamePause and sets timeScale to 0, so 2 s of waiting leaves the clock
		// unchanged. Resume sets timeScale to 0.9, not 1, and an application pause opens the pause
		// panel.
		Assert.Contains ("GoogleAnalytics: event GamePause", Do ("key Space", "click GameUIController/PauseButton"));
		Assert.Equal (GameController.status.PAUSE, Status);
		Assert.Equal (0f, Time.timeScale);
		float t = Game.time;
		Do ("wait 2");
		Assert.Equal (t, Game.time);
		Do ("click GameUIController/Pause/Resume");
		Assert.Equal (GameController.status.RUNNING, Status);
		Assert.Equal (0.9f, Time.timeScale);

		Do ("app pause");
		Assert.True (Active ("GameUIController/Pause"));
		Assert.Equal (GameController.status.PAUSE, Status);
	}

	[Fact]
	public void RestartPutsEverythingBack ()
	{
		ToGame ();
		var obstacle = GameObject.Find ("Obstacle");
		// A collision, a passed checkpoint, a moved obstacle and the AI car past z 1 must all be
		// undone by the restart.
		Do ("key Space", "wait 2", "hit " + Truck + " Obstacle", "enter Checkpoints/Checkpoint_1 " + Truck + "/Front");
		obstacle.transform.position = new Vector3 (5, 5, 5);
		var car = GameObject.Find ("AIManager/AICar").transform;
		Assert.True (car.position.z > 1);
		Do ("click GameUIController/LostCollision/GiveUp", "click GameUIController/EndPanel/Restart");
		Assert.Equal (GameController.status.START, Status);
		Assert.Equal ("00:01:30", Text ("GameUIController/Timer"));
		Assert.Equal ("Obstacle", obstacle.tag);
		Assert.Equal (new Vector3 (0, 0, 30), obstacle.transform.position);
		Assert.InRange (car.position.z, 0f, 0.1f); // back at the start, driving again
		Assert.False (Get<MGAIController> ("AIManager/AICar").stopped);
		Assert.False (Active ("GameUIController/EndPanel"));
		Assert.False (Get<Renderer> ("Checkpoints/Checkpoint_4").enabled);
		Assert.True (Active ("Levels/Route_1/Stop_1"));
		Do ("key Space", "hit " + Truck + " Obstacle");
		Assert.Equal (GameController.status.LOST_COLLISION, Status);

		// Restart from the pause panel also returns to START and closes that panel.
		Do ("click GameUIController/LostCollision/GiveUp", "click GameUIController/EndPanel/Restart", "key Space", "click GameUIController/PauseButton", "click GameUIController/Pause/Restart");
		Assert.Equal (GameController.status.START, Status);
		Assert.False (Active ("GameUIController/Pause"));
	}

	[Fact]
	public void NextSkippedAndSharedLevels ()
	{
		ToGame ();
		Do ("key Space");
		EnterStop (1, 1);
		Do ("wait 3.5");
		EnterStop (1, 2);
		Do ("wait 3.5");
		// After the win, sharing logs the score of 10 for level 1.
		Assert.Contains ("Facebook: publish score 10 on level 1", Do ("call GameController shareScore"));

		// nextLevel moves to Level_2, puts the truck at x 200, shows only route 2 and sets a 2:00
		// timer. purchaseSuccessful then jumps to Level_3 and unlocks it, and nextLevel leaves
		// Level_3 current.
		Do ("call GameController nextLevel");
		Assert.Same (Load<SingleLevel> ("Levels/Level_2"), ScreenController.getInstance ().currentLevel);
		Assert.Equal (new Vector3 (200, 0, 0), GameObject.Find (Truck).transform.position);
		Assert.True (Active ("Levels/Route_2/Stop_1"));
		Assert.False (Active ("Levels/Route_1/Stop_1"));
		Assert.Equal ("00:02:00", Text ("GameUIController/Timer"));

		Do ("call GameController purchaseSuccessful");
		Assert.Same (Load<SingleLevel> ("Levels/Level_3"), ScreenController.getInstance ().currentLevel);
		Assert.True (Load<SingleLevel> ("Levels/Level_3").unlocked);
		Assert.True (Active ("Levels/Route_3/Stop_1"));

		Do ("call GameController nextLevel");
		Assert.Same (Load<SingleLevel> ("Levels/Level_3"), ScreenController.getInstance ().currentLevel);
	}

	[Fact]
	public void CheckpointsShowTheNextThreeAndParkingCompletes ()
	{
		ToGame ();
		int parked = 0;
		// Nothing unsubscribes this handler, so parked counts every completion, including the one
		// after the restart.
		LevelFinish.OnParkingCompleted += () => parked++;
		// Only the next three checkpoints render. Entering checkpoint 2 out of turn does not bring
		// up 4.
		Assert.True (Get<Renderer> ("Checkpoints/Checkpoint_3").enabled);
		Assert.False (Get<Renderer> ("Checkpoints/Checkpoint_4").enabled);
		Do ("enter Checkpoints/Checkpoint_2 " + Truck + "/Front");
		Assert.False (Get<Renderer> ("Checkpoints/Checkpoint_4").enabled);
		for (int i = 1; i <= 4; i++) Do ("enter Checkpoints/Checkpoint_" + i + " " + Truck + "/Front");
		Assert.False (Get<Renderer> ("Checkpoints/Checkpoint_1").enabled);
		// With all four checks inside, completion fires after more than 2.5 s and by 3.5 s.
		// Breaking the contact and restoring only part of it does not fire it again.
		for (int i = 1; i <= 4; i++) Do ("enter Parking " + Engine1 + "/Check" + i);
		Do ("wait 2.5");
		Assert.Equal (0, parked);
		Do ("wait 1");
		Assert.Equal (1, parked);

		Do ("leave Parking " + Engine1 + "/Check1", "enter Parking " + Engine1 + "/Check1", "leave Parking " + Engine1 + "/Check2", "wait 4");
		Assert.Equal (1, parked);

		// After a restart the checkpoints count from zero again.
		foreach (int i in new [] { 1, 3, 4 }) Do ("leave Parking " + Engine1 + "/Check" + i);
		Do ("call GameController restartGame");
		for (int i = 1; i <= 4; i++) Do ("enter Checkpoints/Checkpoint_" + i + " " + Truck + "/Front");
		for (int i = 1; i <= 4; i++) Do ("enter Parking " + Engine1 + "/Check" + i);
		Do ("wait 3.5");
		Assert.Equal (2, parked);
	}

	[Fact]
	public void DragSlowsTheBus ()
	{
		ToGame ();
		var body = Get<Rigidbody> (Engine1);
		// At 20 along x, drag is positive and slows the bus within 0.02 s. A stopped bus feels no
		// drag.
		body.velocity = new Vector3 (20, 0, 0);
		Do ("wait 0.02");
		Assert.True (Get<AerodynamicResistance> (Engine1).dragForce > 0);
		Assert.InRange (body.velocity.x, 0.1f, 19.99f);
		body.velocity = Vector3.zero;
		Do ("wait 0.02");
		Assert.Equal (0f, Get<AerodynamicResistance> (Engine1).dragForce);
	}

	[Fact]
	public void RoadsAreCombinedAndWrittenAsObj ()
	{
		ToGame ();
		var mesh = Get<MeshFilter> ("RoadsCombined").mesh;
		// The combined mesh has six vertices, triangles 0 to 5 and vertex 3 at z 10, and Road_1 is
		// hidden. The roads2 file's newline-split count, less four, must be 6.
		Assert.Equal (6, mesh.vertices.Length);
		Assert.Equal (new [] { 0, 1, 2, 3, 4, 5 }, mesh.triangles);
		Assert.Equal (10f, mesh.vertices [3].z);
		Assert.False (Active ("Roads/Road_1"));
		string obj = File.ReadAllText (Path.Combine (ObjExporter.Folder, "roads2"));
		Assert.Equal (6, obj.Split ('\n').Length - 4);
	}
}
