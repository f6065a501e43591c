/*
 * Persistent root controller. At startup it wires up payments, Facebook, achievements and Google
 * Play, and it builds the SoundManager object once. On each scene load it sets the music and logs
 * the screen. Each frame it handles a screenshot key, a server wait timeout and Android's back
 * button, letting Chartboost take the back press first. getInstance finds it by the object name
 * and returns null if that object is absent.
 */
using UnityEngine;
using ChartboostSDK;

public class ScreenController : MonoBehaviour {
	private static ScreenController _instance = null;

	public Store storeObject;
	public AudioClip menuMusic;  
	public AudioClip wrenchSound;
	public AudioClip tapSound;
	public AudioClip doorSound;
	public AudioClip honkSound;

	private float serverTimeout = 2.0f;
	private float serverLoadTimer;
	private bool isServerPending;
	private bool isServerConnected;
	private bool isFirstEnter = true;
	private bool isFirstPause = true;
	
	public SingleTruck currentTruck; 
	public SingleMode currentMode;
	public SingleLevel currentLevel;

	public bool isPaid;
	public Inapp removeAds;

	void Awake () {
		GameObject.DontDestroyOnLoad (gameObject);

		// A paid build marks the remove-ads purchase as already unlocked.
		if (isPaid) {
			removeAds.isUnlocked = true;
		}
	}

	public static ScreenController getInstance () {
		if (_instance == null) {
			GameObject controllerObject = GameObject.Find ("ScreenController");
			if (controllerObject != null) {
				_instance = controllerObject.GetComponent <ScreenController> ();
			}
		}

		return _instance;
	}

	// Use this for initialization
	void Start () {
		// isFirstEnter starts true and is cleared only when the "access" key is absent from
		// PlayerPrefs.
		if (isFirstEnter) {
			if (!PlayerPrefs.HasKey ("access")) {
				isFirstEnter = false;
			}
		}
		
		// The payment singletons get the store and are initialised only when no PaymentSystem
		// object exists.
		if (GameObject.Find ("PaymentSystem") == null) {
			MGPaymentSystem.getInstance ().store = storeObject;
			MGPaymentSystem.getInstance ().init ();
			MGPaymentListener.getInstance ().store = storeObject;
			MGPaymentListener.getInstance ().Init ();
		}

		FacebookManager.Init ();
		TruckerAchievements.init ();
		GCSystem.getInstance ().init ();

		// The name check keeps a later Start from building a second SoundManager. The first
		// AudioSource plays music and the second plays effects.
		if (GameObject.Find ("SoundManager") == null) {
			GameObject soundManagerObject = new GameObject ("SoundManager");
			AudioSource musicObject = soundManagerObject.AddComponent <AudioSource> ();
			AudioSource soundObject = soundManagerObject.AddComponent <AudioSource> ();
			
			GameObject.DontDestroyOnLoad (soundManagerObject);
			SoundManager.getInstance ().SetMusicSource (musicObject);
			SoundManager.getInstance ().SetSoundSource (soundObject);
			SoundManager.getInstance ().SetSound ("wrench", wrenchSound);
			SoundManager.getInstance ().SetSound ("tap", tapSound);
			SoundManager.getInstance ().SetSound ("door", doorSound);
			SoundManager.getInstance ().SetSound ("honk", honkSound);
		}
	}

	void OnApplicationPause (bool pause) {
		if (pause)
			TapjoyPlugin.AppPause ();
		else
			TapjoyPlugin.AppResume ();
	}

	public void DeleteAll () {
		PlayerPrefs.DeleteAll ();
	}

	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyUp (KeyCode.Space))
		{
			Application.CaptureScreenshot (Application.loadedLevelName + "-iphone5.png");
		}

		if (isServerPending && !isServerConnected) {
			serverLoadTimer += Time.deltaTime;
			// Drops a pending server wait after serverTimeout, 2 seconds. StopCoroutine by name
			// only stops coroutines that were started by name.
			if (serverLoadTimer > serverTimeout) {
				isServerPending = false;
				serverLoadTimer = 0;
				StopCoroutine ("WaitForRequest");
			}
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				// If Chartboost reports that it handled the back press, nothing else happens.
				// Otherwise the app quits, except in the MilitaryGame scene.
				bool result = CBExternal.onBackPressed ();
				if (result) {
					return;
				}
				if (Application.loadedLevelName != "MilitaryGame")
				Application.Quit();
			}
		}
	}
	
	void OnLevelWasLoaded () {
		if (Application.loadedLevelName == "Menu") {
			SoundManager.getInstance ().PlayMusic (menuMusic);
		}
		
		if (Application.loadedLevelName == "Game") {
			// The Game scene lowers music to a quarter of GetMusicValue. For example, 0.8 becomes
			// 0.2.
			SoundManager.getInstance ().ChangeMusicVolume (SoundManager.getInstance ().GetMusicValue () * 0.25f);
		}
		
		SoundManager.getInstance ().MuteMusic (false);
		Debug.Log ("Log Screen: " + Application.loadedLevelName);
		GoogleAnalytics.LogScreen (Application.loadedLevelName);
	}
}
