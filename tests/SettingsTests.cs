// Sound, settings, rating, achievements, Google Play, the menu camera and the app's keys.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises settings and side services from the menu and the Game scene: music and sound volume,
/// the held and stepped setting bars, control layouts, gear shift, the rating popups, distance
/// achievements, games-service sign-in, the menu camera and app pause. Settings pass through
/// PlayerPrefs keys, so a value changed in the menu is checked again on the Game scene's controls
/// and drivetrain. Play captures the console, and several tests read it to see which service call
/// was made.
/// </summary>
public class SettingsTests : Play
{
	/// <summary>
	/// The SoundManager's first AudioSource plays music and its second plays effects; each read
	/// finds the object again, so both work across scene loads.
	/// </summary>
	static AudioSource Music { get { return GameObject.Find ("SoundManager").GetComponents<AudioSource> () [0]; } }
	static AudioSource Sound { get { return GameObject.Find ("SoundManager").GetComponents<AudioSource> () [1]; } }

	[Fact]
	public void MusicPerSceneAndSounds ()
	{
		// The key is set before the host starts so the menu music uses it at once.
		PlayerPrefs.SetFloat ("music_value", 0.8f);
		StartHost ();
		Assert.Equal ("menuMusic", Music.clip.name);
		Assert.True (Music.isPlaying && Music.loop);
		Assert.Equal (0.8f, Music.volume);

		Do ("click CarSelection/Play", "call ModeSelection/ModeScroll/Day PlayClicked", "click LevelSelection/LevelList/Grid/1", "wait 0.1");
		// In Game the music plays at 0.2 rather than the stored 0.8, and it is not muted.
		Assert.Equal (0.2f, Music.volume, 4);
		Assert.False (Music.mute);

		Do ("key Space");
		// Entering the first stop plays the door clip once; the honk loops while held and stops on
		// release.
		EnterStop (1, 1);
		Assert.Equal ("door", Sound.lastOneShot.name);
		Do ("press Honk");
		Assert.True (Sound.isPlaying && Sound.loop);
		Assert.Equal ("honk", Sound.clip.name);
		Do ("release Honk");
		Assert.False (Sound.isPlaying);
	}

	[Fact]
	public void SettingsBarsHeldAndReleased ()
	{
		StartHost ();
		// Holding Down for 0.06 s lowers music from 1 to between 0.96 and 0.985; on release the
		// key, the volume and the bar's fill all hold the same value.
		Do ("click SettingsButton", "press Settings/Music/Down", "wait 0.06", "release Settings/Music/Down");
		float music = PlayerPrefs.GetFloat ("music_value");
		Assert.InRange (music, 0.96f, 0.985f);
		Assert.Equal (music, Music.volume);
		Assert.Equal (music, Get<UISprite> ("Settings/Music/Fill").fillAmount);

		// A press and release with no wait still steps sensitivity above its 0.5 default.
		Do ("press Settings/Sensitivity/Up", "release Settings/Sensitivity/Up");
		Assert.True (Controllers.getSensitivity () > 0.5f);

		Do ("click Settings/Close", "click SettingsButton");
		Assert.Equal (music, Get<UISprite> ("Settings/Music/Fill").fillAmount);
	}

	[Fact]
	public void ABarStopsAtItsEnds ()
	{
		StartHost ();
		Do ("click SettingsButton");
		Assert.Equal (1f, Get<UISprite> ("Settings/Sound/Fill").fillAmount);
		// At 1 a step up stays at 1; from 0.01 three steps down stop at 0, and saving writes 0 to
		// the key and the sound volume.
		Do ("call Settings/Sound up", "call Settings/Sound save");
		Assert.Equal (1f, PlayerPrefs.GetFloat ("sound_value"));
		var bar = Get<UISettingsBar> ("Settings/Sound");
		bar.setValue (0.01f);
		Do ("call Settings/Sound down", "call Settings/Sound down", "call Settings/Sound down", "call Settings/Sound save");
		Assert.Equal (0f, PlayerPrefs.GetFloat ("sound_value"));
		Assert.Equal (0f, Sound.volume);
	}

	[Fact]
	public void ScrollBarsStepAndSave ()
	{
		StartHost ();
		// Each scroll step moves by 0.01 and saves at once: music goes 1 → 0.99 and sensitivity
		// 0.5 → 0.51, while sound already at 1 stays there.
		Do ("click SettingsButton", "call Settings/MusicScroll down", "call Settings/SensitivityScroll up");
		Assert.Equal (0.99f, PlayerPrefs.GetFloat ("music_value"), 4);
		Assert.Equal (0.51f, PlayerPrefs.GetFloat ("Controlls_Sensitivity"), 4);
		Do ("call Settings/SoundScroll up");
		Assert.Equal (1f, SoundManager.getInstance ().GetSoundValue ());
	}

	[Fact]
	public void LayoutsStopInTheSettingsAndWrapInTheCarousel ()
	{
		StartHost ();
		// From the default RIGHT, three nextController calls end at WHEEL, with the panel at x
		// −900; four prevController calls end at LEFT, since the settings stop at their ends.
		Do ("click SettingsButton", "call Settings nextController", "call Settings nextController", "call Settings nextController");
		Assert.Equal (Controllers.controllerTypes.WHEEL, Controllers.getActiveController ());
		Assert.Equal (-900f, GameObject.Find ("Settings/ControlPanel").transform.localPosition.x);
		Do ("call Settings prevController", "call Settings prevController", "call Settings prevController", "call Settings prevController");
		Assert.Equal (Controllers.controllerTypes.LEFT, Controllers.getActiveController ());

		// The carousel buttons wrap instead: back from LEFT gives TILE, and forward from TILE
		// gives LEFT. The chosen layout then shows only its own controls in Game.
		Do ("click Settings/Close", "click SettingsButton", "click Settings/ControlsPrev");
		Assert.Equal (Controllers.controllerTypes.TILE, Controllers.getActiveController ());
		Do ("click Settings/ControlsNext");
		Assert.Equal (Controllers.controllerTypes.LEFT, Controllers.getActiveController ());

		Do ("click Settings/Close", "click CarSelection/Play", "call ModeSelection/ModeScroll/Day PlayClicked", "click LevelSelection/LevelList/Grid/1", "wait 0.1");
		Assert.True (Active ("Controlls/Left"));
		Assert.False (Active ("Controlls/Right"));
	}

	[Fact]
	public void GearShiftEasyAndPro ()
	{
		StartHost ();
		Do ("click SettingsButton");
		// Pro is the default. The GearShift button and switchGear each flip it, and the Gear
		// sprite follows. Easy hides the in-game shift control and sets autoReverse on the
		// drivetrain.
		Assert.Equal ("gearshift_pro", Get<UISprite> ("Settings/Gear").spriteName);
		Assert.True (Active ("Settings/GearShift/Pro"));
		Do ("click Settings/GearShift");
		Assert.False (Controllers.getGearShift ());
		Assert.True (Active ("Settings/GearShift/Easy"));
		Do ("click Settings/GearShift");
		Assert.True (Controllers.getGearShift ());
		Do ("call Settings switchGear");
		Assert.False (Controllers.getGearShift ());
		Assert.Equal ("gearshift_easy", Get<UISprite> ("Settings/Gear").spriteName);
		Do ("click Settings/Close", "click CarSelection/Play", "call ModeSelection/ModeScroll/Day PlayClicked", "click LevelSelection/LevelList/Grid/1", "wait 0.1");
		Assert.False (Active ("Controlls/GearShift"));
		Assert.True (Get<Drivetrain> (Engine1).autoReverse);
	}

	[Fact]
	public void EveryThirdWinAsksUntilAnswered ()
	{
		ToGame ();
		var rate = Rate.getInstance ();
		// Every third checkRate call raises the popup. Later hides it and the count goes on, while
		// Send opens the store page and stops further asks.
		rate.checkRate (); rate.checkRate ();
		Assert.False (Active ("RatePopup/Popup"));
		rate.checkRate ();
		Assert.True (Active ("RatePopup/Popup"));
		Do ("click RatePopup/Popup/Later");
		Assert.False (Active ("RatePopup/Popup"));
		rate.checkRate (); rate.checkRate (); rate.checkRate ();
		string log = Do ("click RatePopup/Popup/Send");
		Assert.Contains ("OpenURL: market://", log);
		rate.checkRate (); rate.checkRate (); rate.checkRate ();
		Assert.False (Active ("RatePopup/Popup"));
	}

	[Fact]
	public void TheOtherPopupsAnswerToo ()
	{
		StartHost ();
		NGUITools.SetActive (GameObject.Find ("ItunesRatePopup").GetComponent<ItunesRatePopup> ().popup, true);
		// Later closes this popup without setting rate_answered, and Ok opens a link and sets it;
		// prefs are cleared before the form popup so its Send alone must set the key.
		Do ("click ItunesRatePopup/Popup/Later");
		Assert.False (Active ("ItunesRatePopup/Popup"));
		Assert.False (PlayerPrefs.HasKey ("rate_answered"));
		NGUITools.SetActive (GameObject.Find ("ItunesRatePopup").GetComponent<ItunesRatePopup> ().popup, true);
		Assert.Contains ("OpenURL", Do ("click ItunesRatePopup/Popup/Ok"));
		Assert.True (PlayerPrefs.HasKey ("rate_answered"));

		PlayerPrefs.DeleteAll ();
		NGUITools.SetActive (GameObject.Find ("FormPopup").GetComponent<FormPopup> ().popup, true);
		Do ("click FormPopup/Popup/Send");
		Assert.False (Active ("FormPopup/Popup"));
		Assert.True (PlayerPrefs.HasKey ("rate_answered"));
	}

	[Fact]
	public void DistanceReachesTheAchievementsAndResetClearsThem ()
	{
		ToGame ();
		var far = Resources.LoadAll ("Achievements", typeof (TruckerAchievement)).Cast<TruckerAchievement> ()
			.Single (a => a.type == TruckerAchievement.TYPE.DISTANCE && a.value == 1000);
		// After Space starts driving, moving the truck from (100, 0, 0) to z 1500 makes
		// truck_distance read 1500, which passes the 1000 achievement; the menu's reset clears it.
		Do ("key Space", "wait 6");
		GameObject.Find (Truck).transform.position = new Vector3 (100, 0, 1500);
		Do ("wait 6");
		Assert.Equal (1500f, PlayerPrefs.GetFloat ("truck_distance"), 1);
		Assert.True (far.isDone);
		Do ("load Menu", "click SettingsButton", "call Settings resetAchiements");
		Assert.False (far.isDone);
	}

	[Fact]
	public void GooglePlaySignInOnEveryLaunch ()
	{
		PlayerPrefs.SetInt ("GooglePlayInit", 1); // not the first launch
		StartHost ();
		// Sign-in runs at launch, but activation is logged only once, even after Menu reloads.
		Assert.Contains ("PlayGamesPlatform: activated", output.ToString ());
		Assert.Contains ("Social: sign-in refused", output.ToString ());
		Do ("load Menu");
		Assert.Single (output.ToString ().Split ('\n'), l => l == "PlayGamesPlatform: activated");

		PlayerPrefs.SetInt ("overall_score", 120);
		// AddScore adds to the stored overall_score: 120 + 30 = 150. The leaderboard call prints
		// no line with "leaderboard", while the achievements UI is reported.
		GCSystem.getInstance ().AddScore (30);
		Assert.Equal (150, PlayerPrefs.GetInt ("overall_score"));
		GCSystem.getInstance ().ShowLeaderboard ();
		Assert.DoesNotContain ("leaderboard", output.ToString ());
		GCSystem.getInstance ().ShowAchievements ();
		Assert.Contains ("Social: achievements UI", output.ToString ());
	}

	[Fact]
	public void MenuCameraIn3DAndBack ()
	{
		StartHost ();
		var orbit = Get<SmoothLookAndOrbit> ("MenuCamera");
		var animator = Get<Animator> ("MenuCamera");
		GameObject.Find ("CameraTarget").transform.position = new Vector3 (0, 0, 10);
		Do ("wait 0.02");
		// The animator keeps the camera on the target. In 3D the orbit script takes over and the
		// camera does not follow the moved target within 0.02 s; Close3D hands control back and it
		// faces +x.
		Assert.Equal (new Vector3 (0, 0, 1), GameObject.Find ("MenuCamera").transform.forward);
		Do ("call MenuCamera Open3D");
		Assert.True (orbit.enabled);
		Assert.False (animator.enabled);
		GameObject.Find ("CameraTarget").transform.position = new Vector3 (10, 0, 0);
		Do ("wait 0.02");
		Assert.Equal (new Vector3 (0, 0, 1), GameObject.Find ("MenuCamera").transform.forward);
		Do ("call MenuCamera Close3D");
		Assert.False (orbit.enabled);
		Assert.True (animator.enabled);
		Assert.Equal (new Vector3 (1, 0, 0), GameObject.Find ("MenuCamera").transform.forward);
	}

	[Fact]
	public void AppPauseTellsTapjoyAndBackQuits ()
	{
		StartHost ();
		// Pause and resume are passed on to the ad plugin, and Escape asks the engine to quit.
		Assert.Contains ("Tapjoy: app paused", Do ("app pause"));
		Assert.Contains ("Tapjoy: app resumed", Do ("app resume"));
		Do ("key Escape");
		Assert.True (Engine.QuitRequested);
	}
}
