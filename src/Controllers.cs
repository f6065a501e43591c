/*
 * Turns on-screen input into throttle, steering and handbrake calls on the current vehicle's
 * MobileCarController, and keeps the chosen control layout, sensitivity and gear-shift option in
 * PlayerPrefs. Steering runs in coroutines. Pressing left or right stops the other direction and
 * the idle coroutine, then eases the steer value toward -1 or 1 each frame. Releasing starts
 * SteerIdle to ease it back to 0, unless the other direction is still held. The static getters
 * read PlayerPrefs and write a default when a key is missing, so the first read also saves that
 * default.
 */
using UnityEngine;
using System.Collections;

public class Controllers : MonoBehaviour {

	/// <summary>
	/// Cached copy of the layout last read or set; getActiveController overwrites it from
	/// PlayerPrefs on every call.
	/// </summary>
	public static Controllers.controllerTypes activeController;
	/// <summary>
	/// In-memory value returned by getSensitivity; 0.5 is saved to PlayerPrefs on the first read
	/// when no value is stored.
	/// </summary>
	private static float _sensitivity = 0.5f;
	/// <summary>
	/// ShowActiveController indexes this as 0 LEFT, 1 RIGHT, 2 TILE, 3 WHEEL, so it needs at least
	/// four entries in that order.
	/// </summary>
	public GameObject[] controllersUI;
	public GameObject gearShift;
	private MobileCarController mobileCtrl;

	private static bool _gearshift;

	/// <summary>
	/// Held state of each steering direction; setSteerLeft and setSteerRight clear the opposite
	/// flag, so at most one is true.
	/// </summary>
	private bool isSteeringLeft = false;
	private bool isSteeringRight = false;

	/// <summary>
	/// Lerp factors for the steering coroutines; the left and right factors go back to 0 on
	/// release, so each press ramps up from scratch.
	/// </summary>
	private float steeringLeftTime= 0;
	private float steeringRightTime= 0;
	private float steeringIdleTime = 0;

	/// <summary>
	/// Filled lazily by getInstance from the scene object named "Controlls".
	/// </summary>
	private static Controllers _instance;

	public enum controllerTypes
	{
		LEFT,
		RIGHT,
		TILE,
		WHEEL
	}

	// Use this for initialization
	void Start () {
		// Depends on GameController.currentVehicle already being assigned; every input method
		// below dereferences mobileCtrl.
		mobileCtrl = GameController.getInstance().currentVehicle.engine.GetComponent<MobileCarController>();
	}
	
	/// <summary>
	/// The scene search runs only while nothing is cached, and the method returns null when no such
	/// object exists.
	/// </summary>
	public static Controllers getInstance(){
		if(_instance == null && GameObject.Find ("Controlls") != null){
			_instance = GameObject.Find ("Controlls").GetComponent<Controllers>();
		}
		return _instance;
	}

	/// <summary>
	/// Returns the saved value when one exists; otherwise it saves and returns the in-memory value,
	/// which is 0.5 unless setSensitivity changed it.
	/// </summary>
	public static float getSensitivity()
	{
		if(!PlayerPrefs.HasKey("Controlls_Sensitivity"))
		{
			PlayerPrefs.SetFloat("Controlls_Sensitivity", _sensitivity);
		}
		else
		{
			Controllers._sensitivity = PlayerPrefs.GetFloat("Controlls_Sensitivity");
		}
		return _sensitivity;
	}

	public static void setSensitivity(float sens)
	{
		PlayerPrefs.SetFloat("Controlls_Sensitivity", sens);
		_sensitivity = sens;
	}

	/// <summary>
	/// Stored as 1 or 0 because PlayerPrefs has no bool type.
	/// </summary>
	public static void setGearShift(bool hasGearShift)
	{	
		if(hasGearShift) 
		{
			PlayerPrefs.SetInt("Controlls_GearShift", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Controlls_GearShift", 0);
		}
		_gearshift = hasGearShift;
	}

	/// <summary>
	/// A missing key defaults to enabled and is saved; any stored value other than 1 reads as
	/// disabled.
	/// </summary>
	public static bool getGearShift()
	{
		if(!PlayerPrefs.HasKey("Controlls_GearShift"))
		{
			PlayerPrefs.SetInt("Controlls_GearShift", 1);	
			_gearshift = true;
		}
		else
		{
			if(PlayerPrefs.GetInt("Controlls_GearShift") == 1) 
			{
				_gearshift = true;
			}
			else
			{
				_gearshift = false;
			}
		}

		return _gearshift;
	}
	
	// ======================================================================================
	// External calls
	// ======================================================================================
	public void setThrottle()
	{
		mobileCtrl.setThrottle();
	}
	
	public void unsetThrottle()
	{
		mobileCtrl.unsetThrottle();
	}
	
	/// <summary>
	/// The guard stops a second SteerLeft coroutine from being started on top of the one already
	/// running.
	/// </summary>
	public void setSteerLeft()
	{
		if(!isSteeringLeft) 
		{
			isSteeringLeft = true;
			isSteeringRight = false;
			// Coroutines started by string name can only be stopped by the same name, which is why
			// all three use the string form.
			StopCoroutine("SteerRight");
			StopCoroutine("SteerIdle");
			StartCoroutine("SteerLeft");
		}
	}	

	public void unsetSteerLeft()
	{	
		isSteeringLeft = false;
		StopCoroutine("SteerLeft");
		// Centring starts only when right isn't held, so SteerIdle doesn't fight a running
		// SteerRight.
		if(!isSteeringRight) StartCoroutine("SteerIdle");
		steeringLeftTime = 0;
	}

	public void setSteerRight()
	{
		if(!isSteeringRight) 
		{
			isSteeringRight = true;
			isSteeringLeft = false;
			StopCoroutine("SteerIdle");
			StopCoroutine("SteerLeft");
			StartCoroutine("SteerRight");
		}
	}	
	
	public void unsetSteerRight()
	{
		isSteeringRight = false;
		StopCoroutine("SteerRight");
		if(!isSteeringLeft) StartCoroutine("SteerIdle");
		steeringRightTime = 0;
	}

	public void setHandBrake()
	{
		mobileCtrl.setHandBrake();
	}
	
	public void unsetHandBrake()
	{
		mobileCtrl.unsetHandBrake();
	}

	/// <summary>
	/// The lerp factor starts at 1 minus the size of the current steer, so a value far off centre
	/// returns slowly at first and a nearly centred one snaps back. For example, steer 0.75 gives a
	/// factor of 0.25 and steer -0.2 gives 0.8. Each frame adds deltaTime, and once the factor
	/// reaches 1 Mathf.Lerp returns exactly 0, which ends the loop.
	/// </summary>
	IEnumerator  SteerIdle()
	{
		if(mobileCtrl.getSteerValue() > 0) {
			steeringIdleTime = 1 - mobileCtrl.getSteerValue();
		}
		else{
			steeringIdleTime = 1 + mobileCtrl.getSteerValue();	
		}
		
		while(mobileCtrl.getSteerValue() != 0) 
		{
			steeringIdleTime += Time.deltaTime;
			mobileCtrl.setSteerValue(Mathf.Lerp(mobileCtrl.getSteerValue(), 0, steeringIdleTime));
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// The factor grows by deltaTime/5 per frame, about 0.0033 at 60 fps, and starts at 0, so the
	/// loop test stays true. The loop ends only when unsetSteerLeft or setSteerRight stops it, and
	/// Lerp clamps the factor at 1 once it passes 1.
	/// </summary>
	IEnumerator  SteerLeft() 
	{
		while(steeringLeftTime > -1) 
		{
			steeringLeftTime += Time.deltaTime/5;
			mobileCtrl.setSteerValue(Mathf.Lerp(mobileCtrl.getSteerValue(), -1, steeringLeftTime));
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Eases toward 1 the same way, but this loop ends by itself: the last pass, with the factor at
	/// or above 1, sets the steer value to exactly 1, about five scaled seconds after the press.
	/// </summary>
	IEnumerator  SteerRight()
		{
		while(steeringRightTime < 1) 
		{
			steeringRightTime += Time.deltaTime/5;
			mobileCtrl.setSteerValue(Mathf.Lerp(mobileCtrl.getSteerValue(), 1, steeringRightTime));
			yield return new WaitForEndOfFrame();
		}
	}

	// ======================================================================================
	// Controls
	// ====================================================================================== 

	public void ShowGearShift()
	{
		// Shows or hides the gear shift from the saved option; Reset runs only when it is shown.
		NGUITools.SetActive(gearShift, Controllers.getGearShift());

		if(Controllers.getGearShift())
		{
			gearShift.GetComponent<GearShift>().Reset();
		}
	}

	/// <summary>
	/// Hides every layout object first, so only the one matching the saved layout stays active.
	/// </summary>
	public void ShowActiveController()
	{
		controllerTypes currentController = Controllers.getActiveController();

		foreach(GameObject c in controllersUI)
		{
			NGUITools.SetActive(c, false);
		}

		switch(currentController)
		{
		    
		    case controllerTypes.LEFT:
				NGUITools.SetActive(controllersUI[0], true);
			break;
		    
		    case controllerTypes.RIGHT:
				NGUITools.SetActive(controllersUI[1], true);
			break;
		    
		    case controllerTypes.WHEEL:
				NGUITools.SetActive(controllersUI[3], true);
			break;
		    
		    case controllerTypes.TILE:
				NGUITools.SetActive(controllersUI[2], true);
			break;
		}
	}

	/// <summary>
	/// Checks the flags in the order left, right, tile, wheel, so when more than one is 1 the later
	/// one wins; for example, left and wheel both set returns WHEEL. Missing keys are written as 0.
	/// When none is 1, RIGHT is saved and returned as the default.
	/// </summary>
	public static controllerTypes getActiveController()
	{		
		bool anyLayoutMarked = false;
		if(!PlayerPrefs.HasKey("controller_left"))
		{
			PlayerPrefs.SetInt("controller_left", 0);
		}
		else
		if(PlayerPrefs.GetInt("controller_left") == 1)
		{
			anyLayoutMarked = true;
			activeController = controllerTypes.LEFT;
		}
		
		if(!PlayerPrefs.HasKey("controller_right"))
		{
			PlayerPrefs.SetInt("controller_right", 0);
		}
		else
		if(PlayerPrefs.GetInt("controller_right") == 1)
		{
			anyLayoutMarked = true;
			activeController = controllerTypes.RIGHT;
		}	
		
		if(!PlayerPrefs.HasKey("controller_tile"))
		{
			PlayerPrefs.SetInt("controller_tile", 0);
		}
		else
		if(PlayerPrefs.GetInt("controller_tile") == 1)
		{
			anyLayoutMarked = true;
			activeController = controllerTypes.TILE;
		}	
		
		if(!PlayerPrefs.HasKey("controller_wheel"))
		{
			PlayerPrefs.SetInt("controller_wheel", 0);
		}
		else
		if(PlayerPrefs.GetInt("controller_wheel") == 1)
		{
			anyLayoutMarked = true;
			activeController = controllerTypes.WHEEL;
		}

		if(!anyLayoutMarked)
		{
			PlayerPrefs.SetInt("controller_right", 1);
			activeController = controllerTypes.RIGHT;
		}
		
		return activeController;
	}

	
	/// <summary>
	/// Clears all four flags before setting one, so exactly one layout is marked when
	/// getActiveController reads them.
	/// </summary>
	public static void setController(controllerTypes  controller)
	{
		PlayerPrefs.SetInt("controller_left", 0);
		PlayerPrefs.SetInt("controller_right", 0);
		PlayerPrefs.SetInt("controller_tile", 0);
		PlayerPrefs.SetInt("controller_wheel", 0);
		
		// Releases throttle, both steering directions and the handbrake so no input stays held
		// from the previous layout's buttons; this is skipped when no Controllers object exists.
		Controllers instance = Controllers.getInstance();

		if(instance != null)
		{
			instance.unsetThrottle();
			instance.unsetSteerLeft();
			instance.unsetSteerRight();
			instance.unsetHandBrake();
		}
		
		switch(controller)
		{
		case controllerTypes.LEFT:
			PlayerPrefs.SetInt("controller_left", 1);
			activeController = controllerTypes.LEFT;
			break;
		case controllerTypes.RIGHT:
			PlayerPrefs.SetInt("controller_right", 1);
			activeController = controllerTypes.RIGHT;
			break;		
		case controllerTypes.TILE:
			PlayerPrefs.SetInt("controller_tile", 1);
			activeController = controllerTypes.TILE;
			break;
		case controllerTypes.WHEEL:
			PlayerPrefs.SetInt("controller_wheel", 1);
			activeController = controllerTypes.WHEEL;
			break;
		}
	}
	
	/// <summary>
	/// Since q and -q are the same rotation, the result equals (-x, -y, z, w): the x and y parts of
	/// the rotation axis are negated while the angle is kept.
	/// </summary>
	public static Quaternion ConvertRotation (Quaternion q)
	{
		return new Quaternion(q.x, q.y, -q.z, -q.w); 	
	}
	
	
	/// <summary>
	/// Gives a rotation about the z axis for the current screen orientation; any orientation not
	/// listed, such as auto-rotation, falls back to identity.
	/// </summary>
	public static Quaternion GetRotFix ()
	{
		if (Screen.orientation == ScreenOrientation.Portrait)
			return Quaternion.identity;
		
		if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft)
			return Quaternion.Euler(0, 0, -90);
		
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
			return Quaternion.Euler(0, 0, 90);
		
		if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			return Quaternion.Euler(0, 0, 180);
		
		return Quaternion.identity;
	}
}
