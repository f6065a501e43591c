/*
 * Runs one driving level. Awake loads the selected truck from ScreenController, places it at the
 * level's start, and sets lighting, rain and tyre grip for the mode. Start shows the mode's
 * tutorial and enters START. Update advances the level clock while RUNNING or ONPOSITION and
 * switches between those two states as checkpointsActive crosses 2. changeStatus applies each
 * state's effects (time scale, ads, UI panels, enabling or disabling the vehicle), and
 * OnPositionTimer completes a stop by adding passengers and moving to the next objective or ending
 * in WON.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Raised at the start of nextLevel, before CleanUp and the switch to the new level.
    /// </summary>
    public delegate void NextLevel();
    public static event NextLevel OnNextLevel;

    /// <summary>
    /// Raised first in restartGame, so subscribers reset before the vehicle, level and UI do.
    /// </summary>
    public delegate void ResetLevel();
	public static event ResetLevel OnResetLevel;


	/// <summary>
	/// WELCOME has no case in changeStatus, so switching to it only records the status.
	/// </summary>
	public enum status {START, RUNNING, ONPOSITION, WON, LOST, PAUSE, LOST_TIME_ELAPSED,LOST_COLLISION, WELCOME};
	
	public bool engineStopped = true;
	public bool gameStarted = false;
	/// <summary>
	/// Update treats 2 or more as the vehicle being in position; the count is set to 0 on START,
	/// WON, LOST, restart and each new objective.
	/// </summary>
	public int checkpointsActive = 0;
	public int gameCheckpoints = 0;
	public bool isTruckIdle = false;
	public BusStop currentBusStop;
	
	
	/// <summary>
	/// time is the level clock, compared against targetTime and shown in the UI; red lights add to
	/// it and resumeFromTime subtracts from it. timer grows in the same states but, unlike time, is
	/// not cleared by START.
	/// </summary>
	public float time;
	public float timer;
	
	[HideInInspector]
	public int failPoints = 0;
	[HideInInspector]
	public int failTime = 0;
	[HideInInspector]
	public int goodPoints = 0;
	[HideInInspector]
	public int goodTime = 0;
	public bool won;	
	
	private static GameController _instance = null;
	/// <summary>
	/// Static, so it outlives the scene; Awake replaces it with a new empty list.
	/// </summary>
	public static List<GameObject> inactiveGameCheckpoints = new List<GameObject>();
	/// <summary>
	/// Assigned only at the end of changeStatus.
	/// </summary>
	private status _currentStatus = status.START;

	private int collisionCounter = 0;
	private bool paused = false;

	private int initTruck = 0;
	private int initLevel = 0;

	public Tutorial tutorial;
	public CameraFollow cameraFollow;
	public SingleLevel nextLevelObject = null;
	public GameObject level;
	public GameLevel currentLevel;
	public GameObject truck;
	public GameObject trailer;
	public Vehicle currentVehicle;
	
	public GameObject rain;

	void Awake()
	{		
		Resources.UnloadUnusedAssets();
        Rate.getInstance().init();
		// Has to run before Init and the truck placement, both of which read currentLevel.
		SetCurrentLevel ();

		if(currentLevel != null)
		{
			currentLevel.Init();
		}
		else 
		{
			Debug.LogError("No GameLevel Found");
		}

		// AddChild instantiates the loaded prefab under the scene object named "Truck", so truck
		// then refers to the instance, not the prefab.
		truck = ScreenController.getInstance().currentTruck.LoadVehicle();
		truck = NGUITools.AddChild(GameObject.Find("Truck"), truck);
		currentVehicle = truck.GetComponent<Vehicle>();
		currentVehicle.setPosition(currentLevel.GetVehiclePosition().position);

		inactiveGameCheckpoints = new List<GameObject>();
		cameraFollow.Init(currentVehicle.engine);
		
		// One lightmap slot is filled for each mode. Only the far texture differs: Weather uses
		// its own, while the light probes are the same in every mode.
		LightmapData[] lightmap = new LightmapData[1];
		lightmap[0] = new LightmapData();
		
		CarDynamics carDynamics = currentVehicle.engine.GetComponent<CarDynamics>();
		
		// Weather is the only mode with rain and lower grip on the first physic material, 0.8
		// instead of 1.
		switch(ScreenController.getInstance().currentMode.difficulty) {
			
			case Modes.ModeTypes.CLASSIC:	
				lightmap[0].lightmapFar = Resources.Load("Lightmap/LightmapFar-Normal", typeof(Texture2D)) as Texture2D;
				LightmapSettings.lightProbes = Resources.Load("Lightmap/LightProbes-Normal", typeof(LightProbes)) as LightProbes;
				LightmapSettings.lightmaps = lightmap;
				NGUITools.SetActive(rain, false);
				carDynamics.physicMaterials[0].grip = 1f;
				break;
				
			case Modes.ModeTypes.WEATHER:
				lightmap[0].lightmapFar = Resources.Load("Lightmap/LightmapFar-Weather", typeof(Texture2D)) as Texture2D;
				LightmapSettings.lightProbes = Resources.Load("Lightmap/LightProbes-Normal", typeof(LightProbes)) as LightProbes;
				LightmapSettings.lightmaps = lightmap;
				NGUITools.SetActive(rain, true);
				carDynamics.physicMaterials[0].grip = 0.8f;
				break;
				
			case Modes.ModeTypes.EXAM:	
				lightmap[0].lightmapFar = Resources.Load("Lightmap/LightmapFar-Normal", typeof(Texture2D)) as Texture2D;
				LightmapSettings.lightProbes = Resources.Load("Lightmap/LightProbes-Normal", typeof(LightProbes)) as LightProbes;
				LightmapSettings.lightmaps = lightmap;
				NGUITools.SetActive(rain, false);
				carDynamics.physicMaterials[0].grip = 1f;
				break;
		}
	}

	void Start () {
		GameUIController.getInstance().Init();
		// START clears the counters and the timer before the tutorial is shown.
		changeStatus(status.START);
		switch(ScreenController.getInstance().currentMode.difficulty) {
			
			case Modes.ModeTypes.CLASSIC:	
				tutorial.showTutorial("Normal");
				break;
				
			case Modes.ModeTypes.WEATHER:	
				tutorial.showTutorial("Weather");
				break;
				
			case Modes.ModeTypes.EXAM:	
				tutorial.showTutorial("Exam");
				break;
		}
	}
	
	void Update () 
	{
		// Forces a full garbage collection every 30th frame, about twice a second at 60 fps.
		if (Time.frameCount % 30 == 0)
		{
			System.GC.Collect();
		}
	
		// Releasing the space bar switches to RUNNING from whatever state is current.
		if (Input.GetKeyUp(KeyCode.Space))
		{
			changeStatus(status.RUNNING);
		}
		
		// The clock runs in both driving states. Once time reaches targetTime the level is lost:
		// with a target of 120 and time 120.01 the remainder is negative, so LOST_TIME_ELAPSED is
		// set and the UI timer is not updated that frame.
		if(_currentStatus == status.RUNNING || _currentStatus == GameController.status.ONPOSITION)
		{
			time += Time.deltaTime;
            if (currentLevel.level.targetTime - time <= 0)
            {
                changeStatus(status.LOST_TIME_ELAPSED);
            }
            else
            {
                GameUIController.getInstance().SetTimer(time);
            }			
		}
		
		if(_currentStatus == status.RUNNING) {
			timer += Time.deltaTime;
			// Two or more active checkpoints mean the vehicle is in position; the door sound plays
			// and ONPOSITION starts the three-second OnPositionTimer.
			if(checkpointsActive >= 2)
			{
				changeStatus(GameController.status.ONPOSITION);
				SoundManager.getInstance().PlayOnce("door");
			}
		}
		else if (_currentStatus == GameController.status.ONPOSITION) {
			timer += Time.deltaTime;
			// Leaving position before the timer ends cancels it, stops spawning at the bus stop
			// (or at the level when there is none) and returns to RUNNING, so a stop must be held
			// for the full three seconds.
			if(checkpointsActive < 2)
			{
				GameUIController.getInstance().HideOnPosition();
				if (currentBusStop != null) {
					currentBusStop.StopSpawn ();
				} else {
					currentLevel.StopSpawn ();
				}
				StopCoroutine("OnPositionTimer");
				changeStatus(GameController.status.RUNNING);
			}
		}
	}
	
	void OnApplicationPause()
	{	
		// engineStopped is false only after RUNNING and becomes true on START and on every end
		// state, so pausing the app shows the pause UI only while driving.
		if(!engineStopped)
		{
			GameUIController.getInstance().ShowPause();
		}
	}
		
	/// <summary>
	/// Same lazy lookup as Controllers, using the object named "GameController"; returns null when
	/// it is absent.
	/// </summary>
	public static GameController getInstance()
	{
		if(_instance == null && GameObject.Find ("GameController") != null){
			_instance = GameObject.Find ("GameController").GetComponent<GameController>();
		}
		return _instance;	
	}

	public void ShowUnlocked(string type)
	{
	}

	/// <summary>
	/// Searches each GameLevel under "Levels" for the SingleLevel selected in ScreenController and
	/// stores it in that GameLevel's level field. The break leaves only the inner loop, so later
	/// GameLevels are still searched and a later match replaces an earlier one. With no match,
	/// currentLevel keeps its previous value.
	/// </summary>
	public void SetCurrentLevel()
	{
		GameLevel[] levels = GameObject.Find("Levels").GetComponentsInChildren<GameLevel>();
		foreach(GameLevel ld in levels)
		{
			foreach(SingleLevel sl in ld.levels)
			{
				if(sl == ScreenController.getInstance().currentLevel)
				{
					ld.level = sl;
					currentLevel = ld;
					break;
				}
			}
		}
	}

	public void AddPassanger(int count) 
	{

		// Adds to the vehicle's running passenger total and refreshes the counter in the UI.
		currentVehicle.passengersCount += count;
		GameUIController.getInstance().UpdatePassangersCount(currentVehicle.passengersCount);
	}	

	public void NextObjective()
	{
		// Next returning true means another objective remains, so checkpoints are cleared and
		// driving resumes; false ends the level as WON.
		if(currentLevel.Next())
		{
			checkpointsActive = 0;
			changeStatus(GameController.status.RUNNING);
		}
		else
		{
			changeStatus(GameController.status.WON);
		}
	}
	
	private void uiStopEngine()
	{
		Debug.Log("checkpoints"  +  Levels.getCheckpointsNumber());
		// Winning needs the checkpoint count to equal the total from Levels exactly; any other
		// count is LOST.
		if(gameCheckpoints == Levels.getCheckpointsNumber() ) {
			changeStatus(GameController.status.WON);
		}
		else{
			changeStatus(GameController.status.LOST);	
		}	
	}
	
	public void resumeFromCollision()
	{
		// Continuing after a crash uses up one of the vehicle's allowed collisions and raises the
		// count shown on the collision panel.
		collisionCounter ++;
		currentVehicle.collisionAllowed--;
		changeStatus(status.RUNNING);
	}
	
	public void resumeFromTime()
	{
		// Continuing after the clock ran out gives back ten seconds; for example, a target of 120
		// reached at 120.01 resumes at 110.01.
		time -= 10;
		GameUIController.getInstance().RestartStars();
		changeStatus(status.RUNNING);	
	}
	
	public void restartGame()
	{
		if (OnResetLevel != null) 
		{
			OnResetLevel();
		}
		// Stopping a pending OnPositionTimer keeps it from adding passengers or advancing the
		// objective after the reset; START then clears the remaining counters.
		StopCoroutine("OnPositionTimer");
		AIManager.getInstance().Restart();
		LightsManager.getInstance().Restart();
		collisionCounter = 0;
		time = 0;
		checkpointsActive = 0;
		currentVehicle.restart();
		currentVehicle.setPosition(currentLevel.GetVehiclePosition().position);
		Levels.getInstance().restart();
		GameUIController.getInstance().Init();
		changeStatus(GameController.status.START);	
	}
	
	public void nextLevel()
	{
        // When the mode has no further level, only this event, CleanUp and hiding the on-position
        // UI take place.
        if(OnNextLevel != null)
        {
            OnNextLevel();
        }
		currentLevel.CleanUp();
		GameUIController.getInstance().HideOnPosition();
		
		SingleLevel newLevel = ScreenController.getInstance().currentMode.getNextLevel();
		
		if(newLevel != null) {
			ScreenController.getInstance().currentLevel = newLevel;
			SetCurrentLevel();
			if(currentLevel != null)
			{
				currentLevel.Init();
			}
			else 
			{
				Debug.LogError("No GameLevel Found");
			}
			restartGame();
		}
	}
	
	/// <summary>
	/// Like nextLevel, but it unlocks the next level first and skips the event and CleanUp;
	/// purchaseSuccessful calls it.
	/// </summary>
	public void nextSkipedLevel()
	{	
		SingleLevel newLevel = ScreenController.getInstance().currentMode.getNextLevel();
		Debug.Log("nextLevelObject" + newLevel);
		if(newLevel != null) {
			newLevel.unlocked = true;
			ScreenController.getInstance().currentLevel = newLevel;
			SetCurrentLevel();
			if(currentLevel != null)
			{
				currentLevel.Init();
			}
			else 
			{
				Debug.LogError("No GameLevel Found");
			}
			restartGame();
		}		
	}
	
	public void shareScore()
	{
		// Publishes the selected level's score and showNumber as strings; nothing happens when no
		// level is selected.
		SingleLevel sl = ScreenController.getInstance().currentLevel;
		if(sl != null) {
			FacebookManager.Publish(sl.score.ToString(), sl.showNumber.ToString());
		}
	}
	
	public void purchaseSuccessful()
	{
		this.nextSkipedLevel();
	}
	
	public void pauseGame()
	{
		// An ad shows only when no "access" key is saved; PAUSE then sets timeScale to 0.
		if(!PlayerPrefs.HasKey("access")) {
			MGAdsManager.getInstance().ShowAd("gamepause");
		}
		changeStatus(status.PAUSE);
	}
	
	public void unpauseGame()
	{
		// Reapplies the saved layout and gear-shift option before RUNNING restores timeScale to
		// 0.9.
		resetControllers();
		changeStatus(status.RUNNING);	
	}
	
	private void resetControllers()
	{
		Controllers.getInstance().ShowActiveController();
		Controllers.getInstance().ShowGearShift();
	}
	
	public status getStatus()
	{
		return _currentStatus;
	}

	/// <summary>
	/// Each call counts one penalty and adds its seconds; START clears both totals, as it does for
	/// setGoodTime.
	/// </summary>
	public void setFailTime(int t)
	{
		failPoints ++;
		failTime += t;
	}

	public void setGoodTime(int t)
	{
		goodPoints ++;
		goodTime += t;
	}	
	
	public void redLight()
	{
		// A red light adds three seconds to the level clock, bringing targetTime closer.
		time += 3;
		GameUIController.getInstance().ShowRedLight();
	}
	
	
	/// <summary>
	/// Each case runs its effects before _currentStatus is assigned at the end, so code inside a
	/// case still sees the previous status.
	/// </summary>
	public void changeStatus(status st)
	{
	
		switch(st)
		{
		case status.START:
			StopCoroutine("StopTime");
			// Play runs at 0.9 time scale in START and RUNNING; PAUSE sets 0, and the end states
			// reach 0 through StopTime.
			Time.timeScale = 0.9f;
			time = 0;
			failTime = 0;
			goodTime = 0;
			goodPoints = 0;
			gameStarted = false;
			engineStopped = true;
			checkpointsActive = 0;
			won = false;
			failPoints = 0;
			resetControllers();
			GameUIController.getInstance().SetTimer(0);
			break;
		
		case status.RUNNING:
			gameStarted = true;
			engineStopped = false;
			Time.timeScale = 0.9f;
			currentVehicle.activate();
			break;
			
		case status.ONPOSITION:
			GameUIController.getInstance().ShowOnPosition();
			if (currentBusStop != null) {
				currentBusStop.Spawn ();
			}
			// Stopping first keeps only one timer alive if ONPOSITION is entered again.
			StopCoroutine("OnPositionTimer");
			StartCoroutine("OnPositionTimer");
			break;
		
		case status.PAUSE:
			GoogleAnalytics.LogEvent("GamePause", string.Empty, string.Empty);
			Time.timeScale = 0;
			break;
		
		
		case status.WON:			
			if(!PlayerPrefs.HasKey("access")) {
				MGAdsManager.getInstance().ShowAd("gamewon");
			}
			GoogleAnalytics.LogEvent("GameWon", string.Empty, string.Empty);
			won = true;
            Rate.getInstance().checkRate();
			currentLevel.StopSpawn();
			GameUIController.getInstance().HideOnPosition();
			GameUIController.getInstance().ShowEndPanel();
			checkpointsActive = 0;
			engineStopped = true;
			currentVehicle.disable();
			StartCoroutine("StopTime");
			break;
		
		case status.LOST:
			if(!PlayerPrefs.HasKey("access")) {
				MGAdsManager.getInstance().ShowAd("gamelost");
			}
			GoogleAnalytics.LogEvent("GameLost", string.Empty, string.Empty);
			currentLevel.StopSpawn();
			checkpointsActive = 0;
			engineStopped = true;
			GameUIController.getInstance().HideOnPosition();
			GameUIController.getInstance().ShowEndPanel();
			currentVehicle.disable();
			StartCoroutine("StopTime");
			break;
			
		case status.LOST_TIME_ELAPSED:
			won = false;
			// In EXAM mode this loss goes straight to the LOST handling, with its ad, analytics
			// event and end panel, instead of the continue panel.
			if(ScreenController.getInstance().currentMode.difficulty == Modes.ModeTypes.EXAM) {
				changeStatus(status.LOST);	
			}
			else {
				GameUIController.getInstance().ShowTimeLostPanel();
				engineStopped = true;
				truck.GetComponent<Vehicle>().disable();
				StartCoroutine("StopTime");
			}
			break;
		
		case status.LOST_COLLISION:
			won = false;
			if(ScreenController.getInstance().currentMode.difficulty == Modes.ModeTypes.EXAM) {
				changeStatus(status.LOST);	
			}
			else {
				GameUIController.getInstance().ShowCollisionLostPanel(collisionCounter);
				engineStopped = true;
				truck.GetComponent<Vehicle>().disable();
				StartCoroutine("StopTime");
			}
			break;
		}	
		_currentStatus = st;
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so at 0.9 the freeze comes about 0.11 real seconds later.
	/// START stops this coroutine, so a restart within that window is not frozen.
	/// </summary>
	IEnumerator StopTime()
	{
		yield return new WaitForSeconds(0.1f);	
		Time.timeScale = 0;
	}

	/// <summary>
	/// Three scaled seconds in position complete a stop. The UI and spawning are shut down, the
	/// truck's passengers per stop are added, and NextObjective either resumes driving or wins.
	/// Update cancels this coroutine if the vehicle leaves position first.
	/// </summary>
	IEnumerator OnPositionTimer()
	{
		yield return new WaitForSeconds(3f);
		GameUIController.getInstance().HideOnPosition();
		GameUIController.getInstance().HideProgressBar();
		if (currentBusStop != null) {
			currentBusStop.StopSpawn();
			currentBusStop.Hide();
		} else {
			currentLevel.StopSpawn ();
		}
		AddPassanger(ScreenController.getInstance().currentTruck.GetPassengersPerStop());
		NextObjective();
	}

	public void showScore()
	{
	}
	
}
