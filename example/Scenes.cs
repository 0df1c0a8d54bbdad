// The scenes that the scripts belong to, in place of Unity's scene files: each builder makes the
// scene's plain objects (no art), adds the scripts and sets their fields.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while Engine.building is set, so the objects made here get
/// their Awake and OnEnable only after the whole scene exists and its fields are set.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.Register ("MainMenu", MainMenu);
		Engine.Register ("LevelSelection", LevelSelection);
		// TaxiSelection holds only its script, on one object.
		Engine.Register ("TaxiSelection", () => Add<TaxiSelectionScript> ("TaxiSelection"));
		Engine.Register ("Gameplay", Gameplay);
	}

	/// <summary>
	/// The GameObject constructor adds the object to the scene; SetActive here wakes nothing during
	/// a build, and Load refreshes every object afterwards.
	/// </summary>
	static GameObject Obj (string name, bool active = true, string tag = "Untagged")
	{
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Returns the component, for fields typed by the component rather than by its object.
	/// </summary>
	static T Add<T> (string name, bool active = true) where T : Component, new()
	{
		return Obj (name, active).AddComponent<T> ();
	}

	/// <summary>
	/// Like Add, but returns the object, for fields that hold a GameObject which must carry a T,
	/// such as an AudioSource.
	/// </summary>
	static GameObject With<T> (string name, bool active = true) where T : Component, new()
	{
		return Add<T> (name, active).gameObject;
	}

	/// <summary>
	/// Objects name1 to nameN, 100 apart along x at z 50, each turned 30 degrees more about y: the
	/// third is at (200, 0, 50) and turned 60.
	/// </summary>
	static GameObject[] Many (string name, int count, bool active)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++) {
			all [i] = Obj (name + (i + 1), active);
			all [i].transform.position = new Vector3 (100 * i, 0, 50);
			all [i].transform.eulerAngles = new Vector3 (0, 30 * i, 0);
		}
		return all;
	}

	/// <summary>
	/// Each call makes a new inactive loading object, so each scene that needs one has its own.
	/// </summary>
	static GameObject Loading ()
	{
		LoadingScript loading = Add<LoadingScript> ("Loading", false);
		loading.emptyProgressBar = new Texture2D { name = "EmptyBar" };
		loading.fullProgressBar = new Texture2D { name = "FullBar" };
		loading.x = 50;
		loading.y = 90;
		loading.width = 50;
		loading.height = 5;
		return loading.gameObject;
	}

	static void MainMenu ()
	{
		MainMenuScript menu = Add<MainMenuScript> ("MainMenu");
		menu.PlayButton = With<Animator> ("PlayButton");
		menu.SettingButton = Obj ("SettingButton");
		menu.RateButton = With<Animator> ("RateButton");
		menu.RemoveAds = With<Button> ("RemoveAds");
		menu.aboutUsButton = Obj ("AboutUsButton");
		menu.RateDialog = Obj ("RateDialog", false);
		menu.Loading = Obj ("Loading", false);
		menu.buttonClickSound = With<AudioSource> ("buttonClickSound");
		menu.MM = With<AudioSource> ("MM");
		menu.Sound = Obj ("Sound");
		menu.Music = Obj ("Music");
		menu.SettingDialogue = Obj ("SettingDialogue", false);
		menu.soundOn = Obj ("SoundOn");
		menu.soundOff = Obj ("SoundOff");
		menu.musicOn = Obj ("MusicOn");
		menu.musicOff = Obj ("MusicOff");
		menu.inAppSheet = Obj ("InAppSheet", false);
		// No field on the menu script holds these objects; they can be reached only by name or
		// type.
		Add<NextAnim> ("NextAnim");
		foreach (string name in new[] { "carselection", "rate", "RateLogo", "NotnowButton", "FeedBackButton", "Selectbutton", "Left", "Right", "backButton" }) {
			Add<Animator> (name);
		}
		Add<AudioSource> ("ScrollSound");
	}

	static void LevelSelection ()
	{
		LevelSelectionScript screen = Add<LevelSelectionScript> ("LevelSelection");
		screen.Locks = new GameObject[25];
		for (int i = 0; i < 25; i++) {
			screen.Locks [i] = Obj ("Lock" + (i + 1));
		}
		screen.MM = With<AudioSource> ("MM");
		screen.buttonClickSound = With<AudioSource> ("buttonClickSound");
		screen.unlockbutton = Obj ("unlockbutton");
		screen.Button_unlockelevels = With<Button> ("Button_unlockelevels");
		screen.changeScene = Add<oneScene> ("oneScene");
		// One loading object serves both the screen and oneScene, which activates it after setting
		// NextScene.
		screen.loading = screen.changeScene.loading = Loading ();
		// Under oneScene's object, the loading screen is active in the hierarchy only while that
		// object is active too.
		screen.loading.transform.parent = screen.changeScene.transform;
	}

	static void Gameplay ()
	{
		RenderSettings.ambientLight = new Color (1, 1, 1, 1);
		GameplayScript game = Add<GameplayScript> ("MAIN");
		// The 25 level objects start inactive, while all 25 spawn points are active.
		game.levels = Many ("Level", 25, false);
		game.SpownPoint = Many ("SpawnPoint", 25, true);
		game.SpawnPointsFreeMode = Many ("FreeModeSpawnPoint", 3, true);
		game.levelTime = new float[25];
		game.xpEachLevel = new int[25];
		for (int i = 0; i < 25; i++) {
			// The first level gets 120 and 100 XP, the 25th gets 360 and 580.
			game.levelTime [i] = 120 + 10 * i;
			game.xpEachLevel [i] = 100 + 20 * i;
		}
		game.controls = Many ("Controls", 2, false);
		game.controlsArr = Many ("ControlsLayout", 2, false);
		game.remainingControls = new[] { Obj ("Pedals"), Obj ("CameraButton") };
		game.ObjectiveDialog = Obj ("ObjectiveDialog", false);
		game.objectiveText = Add<Text> ("ObjectiveText");
		game.pauseDialog = Obj ("PauseDialog", false);
		game.LevelFailDialog = Obj ("LevelFailDialog", false);
		game.FreeModeBusDrop = Obj ("FreeModeBusDrop", false);
		game.LevelFailFuelDialog = Obj ("LevelFailFuelDialog", false);
		game.LevelCompleteDialog = Obj ("LevelCompleteDialog", false);
		game.WatchVideoDialogue = Obj ("WatchVideoDialogue", false);
		game.levelCopmText = Add<Text> ("LevelCompleteText");
		game.GameOverText = Add<Text> ("GameOverText");
		game.TimeText = Add<Text> ("TimeText");
		game.DashBoard = Obj ("DashBoard");
		game.TimeBar = Obj ("TimeBar");
		game.GasBar = Obj ("GasBar");
		game.GasFiller = Add<Image> ("GasFiller");
		game.Arrow = Obj ("Arrow");
		game.PauseButton = Obj ("PauseButton");
		game.ControlsButton = With<Image> ("ControlsButton");
		game.GearButton = Add<Image> ("GearButton");
		game.control1 = new Sprite { name = "Controls1" };
		game.control2 = new Sprite { name = "Controls2" };
		game.gearF = new Sprite { name = "GearForward" };
		game.gearR = new Sprite { name = "GearReverse" };
		game.DaySkyBox = new Material { name = "DaySky" };
		game.nightSkyBox = new Material { name = "NightSky" };
		game.main_cam = Add<Camera> ("Main Camera");
		// Both cameras start with the day skybox material; only the main camera carries
		// CameraShake.
		game.main_cam.gameObject.AddComponent<Skybox> ().material = game.DaySkyBox;
		game.main_cam.gameObject.AddComponent<CameraShake> ();
		game.animatedCam = Add<Camera> ("AnimatedCamera", false);
		game.animatedCam.gameObject.AddComponent<Skybox> ().material = game.DaySkyBox;
		game.directionalLight = Obj ("Directional Light");
		game.Rain = Obj ("Rain", false);
		game.SnowFall = Obj ("SnowFall", false);
		game.ThunderStorm = Obj ("ThunderStorm", false);
		game.buttonClickSound = With<AudioSource> ("buttonClickSound");
		game.ReverseSound = With<AudioSource> ("ReverseSound");
		game.LevelCompelete = With<AudioSource> ("LevelCompleteSound");
		game.LevelFail = With<AudioSource> ("LevelFailSound");
		game.brakeSound = With<AudioSource> ("BrakeSound");
		game.Sound = Obj ("Sound");
		game.loading = Loading ();

		// The bus is tagged "Bus"; RigidbodyPause reads the Rigidbody added next when its pause is
		// set, so both belong on this object.
		GameObject bus = game.BUS = Obj ("Bus", true, "Bus");
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<BoxCollider> ();
		bus.AddComponent<EVP.VehicleStandardInput> ();
		bus.AddComponent<EVP.RigidbodyPause> ();
		bus.AddComponent<BusEngineSoundHandler> ();
		bus.AddComponent<AllEngineSounds> ();
		// The bus's own AudioSource starts playing; DisableAllSounds on AllEngineSounds would stop
		// it along with those of its children.
		bus.AddComponent<AudioSource> ().Play ();
		// The body child carries the tag "Car" and its own collider; its position follows the
		// bus's through the parent.
		GameObject body = Obj ("BusBody", true, "Car");
		body.AddComponent<BoxCollider> ();
		body.transform.parent = bus.transform;

		ParkingScript parking = Add<ParkingScript> ("ParkingZone");
		// Tagged after Add, since Add leaves objects "Untagged".
		parking.gameObject.tag = "Destination";
		parking.parkingfill = Add<Image> ("ParkingFill");

		GasFillingHandler station = Add<GasFillingHandler> ("GasStation");
		station.gameObject.AddComponent<BoxCollider> ();
		station.gameObject.AddComponent<MeshRenderer> ();
		station.gasfilling = Add<Image> ("GasGauge");
		station.gasBar = Obj ("GasGaugeBar", false);
		// The station gets the same camera objects that the gameplay script holds, and the bus
		// itself.
		station.animCamera = game.animatedCam.gameObject;
		station.BusCamera = game.main_cam.gameObject;
		station.bus = bus;
		station.xpText = Add<Text> ("XPText");
		station.NotEnoughCash = Obj ("NotEnoughCash", false);

		JointScript joint = Add<JointScript> ("Front");
		joint.gameObject.AddComponent<Rigidbody> ();
		// The joint's own object is its Front, with the Rigidbody added just above.
		joint.Front = joint.gameObject;
		joint.Back = Obj ("Back");
		joint.FinalTruck = Obj ("FinalTruck", false);
		joint.FrontPos = Obj ("FrontPos");
		joint.FrontPos.transform.position = new Vector3 (10, 0, 5);
		joint.cameraView = Obj ("CameraView");
		joint.ParkingPosition = Obj ("ParkingPosition", false);
		// A "Joint"-tagged collider and a "Chekpoint" object with no field; scripts can reach them
		// only by tag or name.
		Obj ("TrailerJoint", true, "Joint").AddComponent<BoxCollider> ();
		Obj ("Chekpoint");

		LandSliding slide = Add<LandSliding> ("RockSlide");
		slide.RockParnet = Obj ("Rocks");
		for (int i = 1; i <= 3; i++) {
			GameObject rock = Obj ("Rock" + i);
			// Each rock starts kinematic and sits under the Rocks parent given to the slide.
			rock.AddComponent<Rigidbody> ().isKinematic = true;
			rock.transform.parent = slide.RockParnet.transform;
		}
		slide.Warning = Obj ("Warning", false);

		ObjectDropScript drop = Add<ObjectDropScript> ("DropZone");
		drop.objectDrop = With<AudioSource> ("DropSound");
		// A crate tagged "hurdle", with a collider and no field.
		Obj ("Crate", true, "hurdle").AddComponent<BoxCollider> ();
	}
}
