// The editor's part: the three scenes as the scripts find and wire them. Each builder creates only
// the objects that the scripts find by name or dereference; the data comes from Resources/.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Maps each scene name to the method that builds it; preGame gets only an object named Loader,
	/// whose LoadGame component loads Game in its Start.
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("Menu", Menu);
		Engine.RegisterScene ("preGame", () => Add<LoadGame> ("Loader"));
		Engine.RegisterScene ("Game", Game);
	}

	// ---- helpers ----

	static GameObject O (string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name);
		// A child is placed at its parent's origin with no rotation of its own; a root object
		// keeps the transform the constructor gave it.
		if (parent != null) { g.transform.parent = parent.transform; g.transform.localPosition = Vector3.zero; g.transform.localRotation = Quaternion.identity; }
		// Deactivation comes after parenting, so the object is first placed in the hierarchy and
		// only then hidden.
		if (!active) g.SetActive (false);
		return g;
	}
	/// <summary>
	/// Creates a named object as O does and returns the component added to it; the one-argument
	/// overload adds the component to an existing object instead.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component { return O (name, parent, active).AddComponent<T> (); }
	static T Add<T> (GameObject g) where T : Component { return g.AddComponent<T> (); }
	static UILabel Label (string name, GameObject parent, string text = "") { var l = Add<UILabel> (name, parent); l.text = text; return l; }
	static T Load<T> (string path) where T : Object { return Resources.Load<T> (path); }
	/// <summary>
	/// Both ends are included, so the count is to - from + 1: ("Trucks/Vehicle_{0}", 1, 5) loads
	/// Vehicle_1 through Vehicle_5 into five elements, in order.
	/// </summary>
	static T[] LoadEach<T> (string format, int from, int to) where T : Object { return Enumerable.Range (from, to - from + 1).Select (i => Load<T> (string.Format (format, i))).ToArray (); }
	/// <summary>
	/// An audio clip that carries only a name.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }
	static Collider Trigger (string name, GameObject parent, string tag = "Untagged", bool active = true)
	{
		// A trigger collider on a new object; the tag defaults to Untagged, and bus stop marks
		// pass Objective.
		var c = Add<Collider> (name, parent, active); c.isTrigger = true; c.gameObject.tag = tag; return c;
	}
	/// <summary>A button that opens (or closes) a panel, as a UIPlayTween on it does.</summary>
	static GameObject Toggle (string name, GameObject parent, GameObject panel, bool open)
	{
		// The button is the UIPlayTween's own object; returning it lets callers store it, as
		// CarSelection.playButton does, or add more components to it, as the pause panel's Restart
		// does.
		var t = Add<UIPlayTween> (name, parent);
		t.tweenTarget = panel;
		if (open) t.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
		else t.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
		return t.gameObject;
	}
	static BuyButton Buy (string name, GameObject parent)
	{
		// The price label is a child named Price; inapp is not set here, and
		// BuyButton.UpdateButton returns without writing while it is null.
		var b = Add<BuyButton> (name, parent);
		b.priceLabel = Label ("Price", b.gameObject);
		return b;
	}
	/// <summary>
	/// The popup body starts hidden under its owner, so each popup stays closed until something
	/// activates it.
	/// </summary>
	static GameObject Popup (GameObject owner) { return O ("Popup", owner, false); }

	// ---- Menu ----

	public static void Menu ()
	{
		// ScreenController, its assets and the analytics and ads objects are made only when no
		// ScreenController object is found, so loading Menu again keeps the existing set rather
		// than building a second one.
		if (GameObject.Find ("ScreenController") == null)
		{
			var sc = Add<ScreenController> ("ScreenController");
			sc.storeObject = Load<Store> ("Store");
			sc.removeAds = Load<Inapp> ("Inapps/RemoveAds");
			sc.menuMusic = Clip ("menuMusic"); sc.wrenchSound = Clip ("wrench"); sc.tapSound = Clip ("tap");
			sc.doorSound = Clip ("door"); sc.honkSound = Clip ("honk");
			sc.currentTruck = Load<SingleTruck> ("Trucks/Vehicle_1");
			sc.currentMode = Load<SingleMode> ("Modes/Day_1");
			sc.currentLevel = Load<SingleLevel> ("Levels/Level_1");
			// MGAnalytics is built before MGAdsManager because MGAdsManager's Awake calls
			// MGAnalytics.getInstance().Init, and Unity runs Awake during AddComponent on an
			// active object.
			var analytics = O ("MGAnalytics");
			Add<GoogleAnalyticsV3> (analytics);
			Add<MGAnalytics> (analytics).store = sc.storeObject;
			Add<MGAdsManager> ("MGAdsManager");
		}
		// From here on, the objects are built on every load of Menu.
		Add<MenuController> ("MenuController").removeAds = Load<Inapp> ("Inapps/RemoveAds");
		var cam = Add<MenuCamera> ("MenuCamera");
		cam.target = O ("CameraTarget").transform;
		Add<SmoothLookAndOrbit> (cam.gameObject).enabled = false;
		Add<Animator> (cam.gameObject);
		Add<MoreGames> ("MoreGames");

		var coins = Label ("Coins", null);
		Add<CoinCount> (coins.gameObject);

		// Upgrades: the panel with its four rows.
		var upgrades = Add<UpgradeSelection> ("Upgrades", null, false);
		// The panel is both the parent and the tween target, so this Close button hides the panel
		// it sits in; the same pattern recurs below.
		Toggle ("Close", upgrades.gameObject, upgrades.gameObject, false);
		// The four rows are built in this fixed order, and the array is reused as the upgrade
		// list's items.
		var rows = new [] { UpgradeItem.UpgradeTypes.ENGINE, UpgradeItem.UpgradeTypes.HANDLING, UpgradeItem.UpgradeTypes.PASSENGERS, UpgradeItem.UpgradeTypes.PROTECTION }
			.Select (type => UpgradeRow (type, upgrades.gameObject)).ToArray ();

		// Levels, then modes (which open them), then the vehicles (whose Play opens the modes).
		var levelSelection = Add<LevelSelection> ("LevelSelection", null, false);
		var ls = levelSelection.gameObject;
		levelSelection.levels = O ("LevelList", ls);
		levelSelection.wrapper = O ("Grid", levelSelection.levels);
		Add<UIGrid> (levelSelection.wrapper);
		// The exam list starts hidden and holds three instances of the LevelItem prefab, added as
		// its children.
		levelSelection.levelsExam = O ("ExamList", ls, false);
		levelSelection.levelPrefab = Load<GameObject> ("UI/LevelItem");
		for (int i = 0; i < 3; i++) NGUITools.AddChild (levelSelection.levelsExam, levelSelection.levelPrefab);
		levelSelection.header = Label ("Header", ls);
		levelSelection.sunActive = O ("Sun", ls);
		levelSelection.rainActive = O ("Rain", ls);
		Toggle ("Close", ls, ls, false);
		// A root object whose hidden Popup child has its own Close button.
		var locked = Add<LevelLockedPopup> ("LevelLockedPopup");
		locked.popup = Popup (locked.gameObject);
		Toggle ("Close", locked.popup, locked.popup, false);

		var modeSelection = Add<ModeSelection> ("ModeSelection", null, false);
		modeSelection.levelSelection = levelSelection;
		var ms = modeSelection.gameObject;
		var scroll = O ("ModeScroll", ms);
		Add<UICenterOnChild> (scroll);
		var modeScroll = Add<ModeScroll> (scroll);
		// Three cards, Day, Rain and Exam, in scroll order; the pagination below has one page
		// sprite for each.
		modeScroll.modes = new [] { ModeCard ("Day", scroll), ModeCard ("Rain", scroll), ModeCard ("Exam", scroll) };
		modeScroll.leftArrow = O ("Left", ms);
		modeScroll.rightArrow = O ("Right", ms);
		modeScroll.pagination = Add<UIPagination> ("Pagination", ms);
		modeScroll.pagination.pages = Enumerable.Range (1, 3).Select (i => Add<UISprite> ("Page" + i, modeScroll.pagination.gameObject)).ToArray ();
		Toggle ("Close", ms, ms, false);

		// Unlike the other selection panels, CarSelection starts active.
		var cars = Add<CarSelection> ("CarSelection");
		var cs = cars.gameObject;
		var vehicles = O ("Vehicles", cs);
		// The five vehicle objects pair by index with the five truck assets loaded next: trucks[0]
		// goes with Vehicle_1.
		cars.trucks = Enumerable.Range (1, 5).Select (i => O ("Vehicle_" + i, vehicles)).ToArray ();
		cars.trucksObjects = LoadEach<SingleTruck> ("Trucks/Vehicle_{0}", 1, 5);
		// Play opens the mode selection panel, ms.
		cars.playButton = Toggle ("Play", cs, ms, true);
		cars.unlockButton = Buy ("Unlock", cs);
		cars.vehicleName = Label ("VehicleName", cs);
		cars.upgradeList = Add<UpgradeList> ("UpgradeList", cs);
		cars.upgradeList.items = rows;
		cars.upgradeList.upgradeButton = O ("UpgradeButton", cars.upgradeList.gameObject);
		Add<UpgradeButton> (cars.upgradeList.upgradeButton).selection = upgrades;

		// Shop
		var shop = O ("Shop", null, false);
		// A root button that opens the hidden shop.
		Toggle ("ShopButton", null, shop, true);
		Toggle ("Close", shop, shop, false);
		// Two coin packs: Pack1 uses Inapps/Coins_1 and Pack2 uses Inapps/Coins_2, each with a
		// Value label.
		for (int i = 1; i <= 2; i++)
		{
			var pack = Add<ShopItem> ("Pack" + i, shop);
			pack.inapp = Load<Inapp> ("Inapps/Coins_" + i);
			pack.coinValue = Label ("Value", pack.gameObject);
		}
		var fb = Add<FreeFB> ("FreeFB", shop);
		// Each free offer gets a Button child and a Done child.
		fb.buyButton = O ("Button", fb.gameObject); fb.buyDone = O ("Done", fb.gameObject);
		var tw = Add<FreeTwitter> ("FreeTwitter", shop);
		tw.buyButton = O ("Button", tw.gameObject); tw.buyDone = O ("Done", tw.gameObject);
		var video = Add<FreeVideo> ("FreeVideo", shop);
		video.buyButton = O ("Button", video.gameObject); video.buyDone = O ("Done", video.gameObject);
		Add<RemoveAds> ("RemoveAds", shop).removeAds = Load<Inapp> ("Inapps/RemoveAds");
		Add<MGTapjoyOfferWall> ("OfferWall", shop);
		Add<RescueCounterInfo> (Label ("RescueCount", shop).gameObject);

		// Settings and the rate popups are added last, after the rest of the menu.
		Settings ();
		RatePopups ();
	}

	static UpgradeItem UpgradeRow (UpgradeItem.UpgradeTypes type, GameObject panel)
	{
		// The enum name is turned into a title-cased object name: ENGINE gives Engine and
		// PASSENGERS gives Passengers.
		string name = type.ToString ().Substring (0, 1) + type.ToString ().Substring (1).ToLower ();
		var item = Add<UpgradeItem> (name, panel);
		var row = item.gameObject;
		item.upgradeType = type;
		item.slider = Add<UpgradeSlider> ("Slider", row);
		// Only the passengers row uses a VALUE slider; the other three use RANGE.
		item.slider.type = type == UpgradeItem.UpgradeTypes.PASSENGERS ? UpgradeSlider.SliderType.VALUE : UpgradeSlider.SliderType.RANGE;
		item.slider.sliderWidth = 200;
		item.slider.unavaiableSlider = Add<UI2DSprite> ("Max", item.slider.gameObject);
		item.slider.avaiableSlider = Add<UI2DSprite> ("Bar", item.slider.gameObject);
		item.slider.value = Label ("Value", item.slider.gameObject);
		item.slider.valueParam = Label ("Param", item.slider.gameObject);
		item.buyButton = Buy ("Buy", row);
		item.buyDone = O ("Done", row);
		// Every row loads the same four assets, Upgrade_1 to Upgrade_4, and gets four Step sprites
		// below, one per level.
		item.levels = LoadEach<Inapp> ("Inapps/Upgrade_{0}", 1, 4);
		item.upgradeActive = new Sprite { name = "upgrade_active" };
		item.upgradeInactive = new Sprite { name = "upgrade_inactive" };
		item.upgradeSprites = Enumerable.Range (1, 4).Select (i => Add<UI2DSprite> ("Step" + i, row)).ToArray ();
		item.upgradeValue = Label ("UpgradeValue", row);
		return item;
	}

	static GameObject ModeCard (string kind, GameObject parent)
	{
		// The kind names both the card object and the asset prefix: Rain loads Modes/Rain_1
		// through Modes/Rain_5.
		var card = Add<ModeItem> (kind, parent);
		var g = card.gameObject;
		card.modes = LoadEach<SingleMode> ("Modes/" + kind + "_{0}", 1, 5);
		card.headerName = Label ("Header", g);
		card.headerBGActive = O ("HeaderActive", g);
		card.headerBGInactive = O ("HeaderInactive", g);
		card.buttonActive = O ("Play", g);
		card.buttonInactive = Buy ("Buy", g);
		card.sunActive = O ("SunActive", g); card.sunInActive = O ("SunInactive", g);
		card.rainActive = O ("RainActive", g); card.rainInActive = O ("RainInactive", g);
		// The card's GameObject is returned because ModeScroll.modes holds objects rather than
		// ModeItem components.
		return g;
	}

	static void Settings ()
	{
		// Settings starts hidden and is opened by a root SettingsButton.
		var settings = Add<UISettings> ("Settings", null, false);
		var s = settings.gameObject;
		Toggle ("SettingsButton", null, s, true);
		Toggle ("Close", s, s, false);
		// The type strings are passed as written; Bar gives each bar its own Fill sprite and its
		// own Up and Down buttons.
		settings.sensitivity = Bar ("Sensitivity", "sensivity", s);
		settings.music = Bar ("Music", "music", s);
		settings.sound = Bar ("Sound", "sound", s);
		settings.gear = Add<UISprite> ("Gear", s);
		settings.controlPanel = O ("ControlPanel", s);
		// Three scroll bars, one for each SettingsScroll type, each with a Foreground sprite
		// child.
		foreach (var (name, type) in new [] { ("MusicScroll", SettingsScroll.ScrollType.MUSIC), ("SoundScroll", SettingsScroll.ScrollType.SOUND), ("SensitivityScroll", SettingsScroll.ScrollType.SENSIVITY) })
		{
			var sc = Add<UIScrollBar> (name, s);
			var scroll = Add<SettingsScroll> (sc.gameObject);
			scroll.type = type;
			scroll.foreground = Add<UI2DSprite> ("Foreground", sc.gameObject);
		}
		var gearShift = Add<ChangeGearShift> ("GearShift", s);
		gearShift.easy = O ("Easy", gearShift.gameObject);
		gearShift.pro = O ("Pro", gearShift.gameObject);
		var carousel = O ("Carousel", s);
		// A previous and a next button, named ControlsPrev and ControlsNext, both drive the same
		// Carousel object.
		foreach (var type in new [] { ControlsPanel.ButtonType.PREV, ControlsPanel.ButtonType.NEXT })
		{
			var button = Add<ControlsPanel> ("Controls" + (type == ControlsPanel.ButtonType.PREV ? "Prev" : "Next"), s);
			button.buttonType = type;
			button.controlPanel = carousel;
			button.isCareousel = true;
		}
	}

	static UISettingsBar Bar (string name, string type, GameObject parent)
	{
		var bar = Add<UISettingsBar> (name, parent);
		bar.type = type;
		bar.bar = Add<UISprite> ("Fill", bar.gameObject);
		// Up and Down both name the bar's own object as receiver, with the update methods up and
		// down and the save method save.
		foreach (var (button, method) in new [] { ("Up", "up"), ("Down", "down") })
		{
			var b = Add<UISettingsBarButton> (button, bar.gameObject);
			b.receiver = bar.gameObject; b.updateMethod = method; b.saveMethod = "save";
		}
		return bar;
	}

	/// <summary>
	/// Menu's two rating popups; each body is hidden, and its buttons hold a reference back to the
	/// owning popup component.
	/// </summary>
	static void RatePopups ()
	{
		var itunes = Add<ItunesRatePopup> ("ItunesRatePopup");
		itunes.popup = Popup (itunes.gameObject);
		Add<ItunesRateOk> ("Ok", itunes.popup).popup = itunes;
		Add<ItunesRateLater> ("Later", itunes.popup).popup = itunes;
		var form = Add<FormPopup> ("FormPopup");
		form.popup = Popup (form.gameObject);
		Add<FormRateSend> ("Send", form.popup).popup = form;
		Add<FormRateLater> ("Later", form.popup).popup = form;
	}

	/// <summary>
	/// Game's rating popup: Send refers back to it, and Later is a Toggle that hides the popup
	/// body.
	/// </summary>
	static RatePopup RatePopup ()
	{
		var rate = Add<RatePopup> ("RatePopup");
		rate.popup = Popup (rate.gameObject);
		Add<SendRate> ("Send", rate.popup).ratePopup = rate;
		Toggle ("Later", rate.popup, rate.popup, false);
		return rate;
	}

	// ---- Game ----

	public static void Game ()
	{
		var gc = Add<GameController> ("GameController");
		var tutorial = Add<Tutorial> ("Tutorial");
		// Three hidden tutorial panels, Normal, Weather and Exam, in that order, each with its own
		// Close button.
		tutorial.panels = new [] { "Normal", "Weather", "Exam" }.Select (n => O (n, tutorial.gameObject, false)).ToArray ();
		foreach (var panel in tutorial.panels) Toggle ("Close", panel, panel, false);
		gc.tutorial = tutorial;
		// The main camera carries both CameraFollow and a Camera.
		gc.cameraFollow = Add<CameraFollow> ("MainCamera");
		Add<Camera> (gc.cameraFollow.gameObject);
		gc.rain = O ("Rain", null, false);
		O ("Truck");

		var levels = Add<Levels> ("Levels");
		// Each SingleLevel asset under Resources/Levels gets its own route under Levels.
		foreach (SingleLevel level in Resources.LoadAll ("Levels", typeof (SingleLevel)))
			Route (level, levels.gameObject);

		var camera = Add<Camera> ("UICamera");
		Add<UICamera> (camera.gameObject);
		UICamera.currentCamera = camera;

		Hud ();

		var ctrl = Add<Controllers> ("Controlls");
		// Four hidden control sets; index 3, Wheel, holds the steering wheel.
		ctrl.controllersUI = new [] { "Left", "Right", "Tile", "Wheel" }.Select (n => O (n, ctrl.gameObject, false)).ToArray ();
		Add<SteeringWheelKZ> ("SteeringWheel", ctrl.controllersUI [3]);
		ctrl.gearShift = O ("GearShift", ctrl.gameObject, false);
		Add<GearShift> (ctrl.gearShift).handle = O ("Handle", ctrl.gearShift);

		// The inner Add builds LightsManager at the root, and its object becomes the parent of
		// Lights.
		var lights = Add<LightController> ("Lights", Add<LightsManager> ("LightsManager").gameObject);
		// Two sets of one light each, whose stop lines face opposite ways: they are rotated 90 and
		// -90 degrees about Y.
		lights.lightSet1 = new [] { TrafficLight ("Light_1", lights.gameObject, 90) };
		lights.lightSet2 = new [] { TrafficLight ("Light_2", lights.gameObject, -90) };

		var ai = Add<AIManager> ("AIManager");
		// One AI car with a collider sits under AIManager, where AIManager.Restart finds it
		// through GetComponentsInChildren.
		Add<Collider> (Add<MGAIController> ("AICar", ai.gameObject).gameObject);
		// The obstacle stands 30 units along z, tagged Obstacle, with a collider and a rigidbody.
		var obstacle = Add<Obstacle> ("Obstacle");
		obstacle.tag = "Obstacle";
		obstacle.transform.position = new Vector3 (0, 0, 30);
		Add<Collider> (obstacle.gameObject);
		Add<Rigidbody> (obstacle.gameObject);

		var checkpoints = O ("Checkpoints");
		// Four trigger checkpoints, numbered 1 to 4 in checkpointPostion, each with a renderer.
		for (int i = 1; i <= 4; i++)
		{
			var cp = Add<LevelCheckpoint> ("Checkpoint_" + i, checkpoints);
			cp.checkpointPostion = i;
			Add<Renderer> (cp.gameObject);
			Add<Collider> (cp.gameObject).isTrigger = true;
		}
		var parking = Add<LevelFinish> ("Parking");
		parking.parkingDifficulty = 4;
		Add<Collider> (parking.gameObject).isTrigger = true;
		// honkSound comes from the ScreenController, which only the Menu builder creates, so Game
		// relies on Menu having been loaded earlier in the run.
		Add<Honk> ("Honk").honk = ScreenController.getInstance ().honkSound;

		var roads = O ("Roads");
		// Two roads, at z 0 and z 10, each a single-triangle mesh; CombineRoads gets their parent
		// and a MeshFilter of its own.
		for (int i = 0; i < 2; i++)
		{
			var road = Add<MeshFilter> ("Road_" + (i + 1), roads);
			road.transform.position = new Vector3 (0, 0, 10 * i);
			road.sharedMesh = new Mesh { vertices = new [] { new Vector3 (0, 0, 0), new Vector3 (1, 0, 0), new Vector3 (0, 0, 1) }, triangles = new [] { 0, 1, 2 } };
		}
		var combine = Add<CombineRoads> ("RoadsCombined");
		combine.roads = roads;
		Add<MeshFilter> (combine.gameObject);
		RatePopup ();
	}

	/// <summary>A route for one level: a start point and two stops, each with a mark of two Objective triggers.</summary>
	static void Route (SingleLevel level, GameObject parent)
	{
		// Routes are spread along x by level number: level 1 sits at x 100 and level 2 at x 200.
		var route = Add<GameLevel> ("Route_" + level.number, parent);
		route.transform.position = new Vector3 (level.number * 100, 0, 0);
		route.levels = new [] { level };
		route.startPoint = O ("Start", route.gameObject).transform;
		route.busStops = Enumerable.Range (1, 2).Select (i => {
			var stop = Add<BusStop> ("Stop_" + i, route.gameObject, false);
			// Local z is 45 * i - 30, so stop 1 is at 15 and stop 2 at 60; stops and their
			// passengers start hidden, and GameLevel.Init shows the first stop.
			stop.transform.localPosition = new Vector3 (0, 0, 45 * i - 30);
			stop.passengers = O ("Passengers", stop.gameObject, false);
			stop.mark = Add<BusStopMark> ("Mark", stop.gameObject);
			stop.mark.busStop = stop;
			Trigger ("Objective1", stop.mark.gameObject, "Objective");
			Trigger ("Objective2", stop.mark.gameObject, "Objective");
			return stop;
		}).ToArray ();
	}

	static TrafficLight TrafficLight (string name, GameObject parent, float stopLineAngle)
	{
		var light = Add<TrafficLight> (name, parent);
		light.redLight = O ("Red", light.gameObject);
		light.greenLight = O ("Green", light.gameObject);
		light.stopLine = Trigger ("StopLine", light.gameObject).gameObject;
		light.stopLine.layer = 12;
		light.stopLine.transform.rotation = Quaternion.Euler (0, stopLineAngle, 0);
		return light;
	}

	static void Hud ()
	{
		var ui = Add<GameUIController> ("GameUIController");
		var u = ui.gameObject;
		ui.modePanel = O ("Mode", u, false);
		ui.levelPanel = O ("LevelPanel", u, false);
		ui.crashIcon = Add<CrashIcon> ("CrashIcon", u);
		ui.crashIcon.icon = O ("Icon", ui.crashIcon.gameObject, false);
		ui.progressBar = Add<UIProgressBar> ("ProgressBar", u, false);
		ui.passangersWrapper = O ("Passengers", u);
		ui.passangersUICount = Label ("Count", ui.passangersWrapper, "0");
		ui.passangersCount = Label ("Total", ui.passangersWrapper, "0");
		ui.onPositionPanel = O ("OnPosition", u, false);
		ui.endPanel = O ("EndPanel", u, false);
		// Two lost panels, one for collisions and one for time, each with a GiveUp button that
		// leads to the shared end panel.
		ui.lostCollisionPanel = LostPanel ("LostCollision", u, UseRescue.type.COLLISION, ui.endPanel);
		ui.lostTimePanel = LostPanel ("LostTime", u, UseRescue.type.TIME, ui.endPanel);
		// EndPanel sits on the hidden end panel; its OnEnable calls Show, so the result is worked
		// out each time the panel becomes active.
		var end = Add<EndPanel> (ui.endPanel);
		end.wonPanel = O ("Won", ui.endPanel);
		end.lostPanel = O ("Lost", ui.endPanel);
		end.stars = Enumerable.Range (1, 3).Select (i => O ("Star" + i, end.wonPanel)).ToArray ();
		end.timeLabel = Label ("Time", ui.endPanel);
		end.passengersLabel = Label ("Passengers", ui.endPanel);
		Add<RestartLevel> ("Restart", ui.endPanel);
		ui.pausePanel = O ("Pause", u, false);
		Add<ResumeGame> ("Resume", ui.pausePanel).pausePanel = ui.pausePanel;
		// The pause panel's Restart is also a Toggle, so besides running RestartLevel it hides the
		// pause panel.
		Add<RestartLevel> (Toggle ("Restart", ui.pausePanel, ui.pausePanel, false));
		ui.settingsPanel = O ("Settings", u, false);
		ui.infoPanel = O ("Info", u, false);
		ui.confirmPanel = O ("Confirm", u, false);
		ui.uiTimer = Label ("Timer", u);
		ui.starsWrapper = O ("Stars", u);
		ui.stars = Enumerable.Range (1, 3).Select (i => O ("Star" + i, ui.starsWrapper)).ToArray ();
		foreach (var star in ui.stars) Add<Animation> (star);
		ui.redLight = O ("RedLight", u, false);
		Add<ShowPausePanel> ("PauseButton", u).panel = ui.pausePanel;
	}

	static GameObject LostPanel (string name, GameObject parent, UseRescue.type type, GameObject endPanel)
	{
		var panel = Add<SaveMePanel> (name, parent, false);
		var p = panel.gameObject;
		// One RescueCounterInfo label serves both the panel and its UseRescue.
		panel.rescueCounter = Add<RescueCounterInfo> (Label ("RescueCount", p).gameObject);
		var rescue = Add<UseRescue> ("Rescue", p);
		// UseRescue keeps the rescue type, the Inapps/Rescue item and the panel it belongs to;
		// WatchAd and GiveUp refer to that same panel.
		rescue.rescueType = type;
		rescue.rescueCounter = panel.rescueCounter;
		rescue.inapp = Load<Inapp> ("Inapps/Rescue");
		rescue.lostPanel = p;
		Add<WatchAd> ("WatchAd", p).lostPanel = p;
		var giveUp = Add<ShowEndPanel> ("GiveUp", p);
		giveUp.endPanel = endPanel;
		giveUp.lostPanel = p;
		return p;
	}
}
