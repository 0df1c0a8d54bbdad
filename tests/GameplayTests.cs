/*
 * Drives the Gameplay scene through GameplayScript's handlers, trigger messages and timed waits,
 * then checks named scene objects, stored preferences and the console log. Each test begins from
 * Play.Reset, so preferences, time scale and log start fresh. Helpers look objects up by name on
 * every call, so after a reload they reach the new scene. Waits advance whole steps of
 * Program.Step, and the log keeps growing across reloads within one test, which is why ad and
 * analytics counts are totals.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
	public GameplayTests ()
	{
		// xUnit builds a new instance for each Fact, so this reset runs before every test.
		Play.Reset ();
	}

	/// <summary>
	/// Resolves the first live GameplayScript on each access, so a reload never leaves a stale
	/// reference.
	/// </summary>
	static GameplayScript Game => Play.Get<GameplayScript> ();
	static GameObject Bus => Engine.Find ("Bus");
	/// <summary>
	/// Compares material names, so the skybox choice is checked without needing the material
	/// instances.
	/// </summary>
	static string Sky (string camera) => Engine.Find (camera).GetComponent<Skybox> ().material.name;
	static string Text (string name) => Engine.Find (name).GetComponent<Text> ().text;
	static AudioSource Sound (string name) => Engine.Find (name).GetComponent<AudioSource> ();

	static void Start (int level)
	{
		// CurrentLevel has to be stored before loading, because the scene picks its level while it
		// sets up during the frame that Load runs.
		PlayerPrefs.SetInt ("CurrentLevel", level);
		Play.Load ("Gameplay");
	}

	static void Started ()
	{
		Start (1);
		// OK closes the objective dialog and starts the clock and gas, which most tests need.
		Game.okButtonClicked ();
	}

	[Fact]
	public void LevelStartSetsUpOnlyThatLevelAndOkStartsTheGame ()
	{
		Start (3);
		// Collects every active index among Level1 to Level25, so a stray second level fails with
		// its number shown.
		Assert.Equal (new[] { 3 }, Enumerable.Range (1, 25).Where (i => Play.Active ("Level" + i)));
		Assert.Equal (140, Game.totalTime);
		Assert.Equal (Engine.Find ("SpawnPoint3").transform.position, Bus.transform.position);
		Assert.Equal ("NightSky", Sky ("Main Camera"));
		Assert.False (Play.Active ("Directional Light"));
		Assert.Equal (new Color32 (94, 109, 167, 255), RenderSettings.ambientLight);
		Assert.True (Play.Active ("ObjectiveDialog"));
		Assert.False (Play.Active ("Controls1") || Play.Active ("TimeBar") || Play.Active ("Pedals") || Game.IsGameStarted);
		Game.okButtonClicked ();
		Assert.True (Play.Active ("Controls1") && Play.Active ("TimeBar") && Play.Active ("Pedals") && Game.IsGameStarted);
		Assert.False (Play.Active ("ObjectiveDialog"));
	}

	[Fact]
	public void LevelWeatherFollowsTheLevelGroups ()
	{
		// Level 7 combines snow, rain and the directional light under the day sky.
		Start (7);
		Assert.True (Play.Active ("SnowFall") && Play.Active ("Rain") && Play.Active ("Directional Light"));
		Assert.Equal ("DaySky", Sky ("Main Camera"));
		// Level 10 is a stormy night: rain, thunder, the night flag, no sun and the night sky on
		// the animated camera.
		Start (10);
		Assert.True (Play.Active ("Rain") && Play.Active ("ThunderStorm") && PlayerPrefTags.isNightScene);
		Assert.False (Play.Active ("Directional Light") || Play.Active ("SnowFall"));
		Assert.Equal ("NightSky", Sky ("AnimatedCamera"));
	}

	[Fact]
	public void FreeModeTakesTheStoredWeatherAndAFreeModeSpawnPoint ()
	{
		PlayerPrefs.SetInt ("FreeMode", 1);
		// Weather codes 0 to 3 match the button order Sunny, RainyDay, Night, RainyNight: odd
		// codes add rain, 2 and up are night without sun, and only 3 adds thunder.
		for (int weather = 0; weather < 4; weather++) {
			PlayerPrefs.SetInt ("Weather", weather);
			Play.Load ("Gameplay");
			Assert.Equal (weather % 2 == 1, Play.Active ("Rain"));
			Assert.Equal (weather >= 2 ? "NightSky" : "DaySky", Sky ("Main Camera"));
			Assert.Equal (weather < 2, Play.Active ("Directional Light"));
			Assert.Equal (weather == 3, Play.Active ("ThunderStorm"));
		}
		// Only the last load, weather 3, is checked here; the bus must stand on one of the
		// free-mode spawn points.
		Assert.Contains (Bus.transform.position, Game.SpawnPointsFreeMode.Select (p => p.transform.position));
		Assert.False (Play.Active ("TimeBar") || Play.Active ("GasBar") || Play.Active ("Arrow"));
		Assert.True (Game.IsGameStarted);
		// In free mode the tank stays full and nothing fails, even after about 500 seconds.
		Play.Wait (501);
		Assert.Equal (1, Game.GasFiller.fillAmount);
		Assert.False (Play.Active ("LevelFailFuelDialog") || Game.isGameComplete);
	}

	[Fact]
	public void TimeCountsDownAndGasDrainsUntilTheTankIsEmpty ()
	{
		Started ();
		// Level 1 starts at 120 s, so 116.5 s remain and show as 1 : 56 with the fraction dropped;
		// gas falls 0.002 per second, giving 0.993.
		Play.Wait (3.5f);
		Assert.Equal ("1 : 56", Text ("TimeText"));
		Assert.Equal (1 - 0.002f * 3.5f, Game.GasFiller.fillAmount, 4);
		// 70 minus 0.5 leaves 69.5 s, shown as 1 : 09.
		Game.totalTime = 70;
		Play.Wait (0.5f);
		Assert.Equal ("1 : 09", Text ("TimeText"));
		// A nearly empty tank runs dry within 0.1 s and brings the fuel fail dialog, its sound,
		// one analytics line and one interstitial.
		Game.GasFiller.fillAmount = 0.00001f;
		Play.Wait (0.1f);
		Assert.True (Play.Active ("LevelFailFuelDialog") && Sound ("LevelFailSound").isPlaying);
		Assert.False (Play.Active ("DashBoard"));
		Assert.Contains ("Analytics: ran out of fuel", Play.Log);
		Assert.Equal (1, Play.Count ("Ad: interstitial 2"));
	}

	[Fact]
	public void TimeOverOffersAVideoForSixtySecondsOrEndsTheGame ()
	{
		Started ();
		// With 0.01 s left, time runs out during the wait; the video offer freezes time scale to
		// almost zero.
		Game.totalTime = 0.01f;
		Play.Wait (0.1f);
		Assert.True (Play.Active ("WatchVideoDialogue") && Time.timeScale < 0.001f);
		// Watching grants 60 s and restores time scale 1.
		Game.watchvideoClicked ();
		Assert.Equal (60, Game.totalTime);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Play.Active ("WatchVideoDialogue"));
		Game.totalTime = 0.01f;
		Play.Wait (0.1f);
		Game.NoWatchVideoClicked ();
		Assert.True (Play.Active ("LevelFailDialog"));
		Assert.Equal ("Time Over!!!", Text ("GameOverText"));
		// Restart reloads level 1, so one second after OK the fresh 120 s clock reads about 119.
		Game.restartButtonClicked ();
		Play.Wait (0.1f);
		Game.okButtonClicked ();
		Play.Wait (1);
		Assert.Equal (119, Game.totalTime, 1);
	}

	[Fact]
	public void PauseFreezesTheBusAndTimeAndResumeRestoresThem ()
	{
		Started ();
		// Pausing makes the bus kinematic, shows an ad and stops the clock, checked over one
		// second.
		Game.pauseButtonClicked ();
		Assert.True (Bus.GetComponent<Rigidbody> ().isKinematic && Play.Active ("PauseDialog"));
		Assert.Contains ("Ad: interstitial 3", Play.Log);
		float left = Game.totalTime;
		Play.Wait (1);
		Assert.Equal (left, Game.totalTime, 2);
		// Resume undoes each of these and brings the controls and pedals back, while the camera
		// button stays hidden.
		Game.resumeButtonClicked ();
		Assert.False (Bus.GetComponent<Rigidbody> ().isKinematic || Play.Active ("PauseDialog") || Play.Active ("CameraButton"));
		Assert.True (Play.Active ("Controls1") && Play.Active ("Pedals"));
		Play.Wait (1);
		Assert.Equal (left - 1, Game.totalTime, 2);
	}

	[Fact]
	public void RestartHomeAndNextLeaveThroughTheirScenes ()
	{
		Started ();
		// Restart goes through Loading; the log then holds two Gameplay scene lines, one for the
		// first load and one for the reload.
		Game.restartButtonClicked ();
		Assert.True (Play.Active ("Loading"));
		Play.Wait (0.1f);
		Assert.Equal (2, Play.Count ("Scene Gameplay"));
		// Home clears CheckPointStatus to 0 and shows one interstitial on its way to MainMenu.
		Game.homeButtonClicked ();
		Assert.Equal (0, PlayerPrefs.GetInt ("CheckPointStatus", -1));
		Play.Wait (0.1f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Play.Count ("Ad: interstitial 1"));
		Play.Load ("Gameplay");
		// Next also reaches MainMenu, but marks LevelSelection as 1 and adds no ad, since the
		// total stays at one.
		Game.NextButtonClicked ();
		Play.Wait (Program.Step);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelSelection"));
		Assert.Equal (1, Play.Count ("Ad: interstitial 1"));
	}

	[Fact]
	public void WeatherButtonsStoreTheWeatherAndRestartAndSnowStandsInForRain ()
	{
		Started ();
		string[] buttons = { "Sunny", "RainyDay", "Night", "RainyNight" };
		for (int i = 0; i < 4; i++) {
			// Calls each weather handler by name; index i is the Weather code it stores, and each
			// restarts through Loading.
			typeof(GameplayScript).GetMethod (buttons [i]).Invoke (Game, null);
			Assert.Equal (i, PlayerPrefs.GetInt ("Weather", -1));
			Assert.True (Play.Active ("Loading"));
		}
		Start (9);
		// On level 9, snow replaces rain while it falls and rain returns when it stops.
		Game.SnowFallStart ();
		Assert.True (Play.Active ("SnowFall"));
		Assert.False (Play.Active ("Rain"));
		Game.SnowFallStop ();
		Assert.False (Play.Active ("SnowFall"));
		Assert.True (Play.Active ("Rain"));
	}

	[Fact]
	public void ControlsButtonSwitchesBetweenTheTwoLayouts ()
	{
		Start (1);
		// Three passes check layout 1, then 2, then 1 again, toggling between passes; the button
		// sprite names the other layout, steering is true only for layout 2, and SelectedControls
		// stores 1 or 2.
		for (int layout = 1; layout <= 3; layout++) {
			bool second = layout == 2;
			Assert.True (Play.Active (second ? "ControlsLayout2" : "ControlsLayout1"));
			Assert.False (Play.Active (second ? "ControlsLayout1" : "ControlsLayout2"));
			Assert.Equal (second ? "Controls1" : "Controls2", Engine.Find ("ControlsButton").GetComponent<Image> ().sprite.name);
			Assert.Equal (second, Bus.GetComponent<EVP.VehicleStandardInput> ().steering);
			Assert.Equal (second ? 2 : 1, PlayerPrefs.GetInt ("SelectedControls"));
			Game.ControlSelectedButtonClicked ();
		}
	}

	[Fact]
	public void GearButtonTogglesReverse ()
	{
		Started ();
		// The first click reverses: factor -1, IsForward 0 and the reverse sound; the second click
		// undoes all three.
		Game.GearButtonClicked ();
		Assert.Equal (-1, Bus.GetComponent<EVP.VehicleStandardInput> ()._factor);
		Assert.Equal ("GearReverse", Game.GearButton.sprite.name);
		Assert.Equal (0, PlayerPrefs.GetInt ("IsForward", -1));
		Assert.True (Sound ("ReverseSound").isPlaying);
		Game.GearButtonClicked ();
		Assert.Equal (1, Bus.GetComponent<EVP.VehicleStandardInput> ()._factor);
		Assert.Equal ("GearForward", Game.GearButton.sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("IsForward"));
		Assert.False (Sound ("ReverseSound").isPlaying);
	}

	[Fact]
	public void CompletingTheHighestLevelUnlocksTheNextAndReplayingDoesNot ()
	{
		// Level 2 is the highest unlocked, so completing it adds 120 XP (10 to 130) and unlocks
		// level 3; replaying level 1 adds 100 more (230) but leaves the unlock count at 3.
		PlayerPrefs.SetInt ("TotalLevelsUnlocked", 2);
		PlayerPrefs.SetInt ("XP", 10);
		Start (2);
		Game.GameComplete ();
		Assert.Equal (130, PlayerPrefs.GetInt ("XP"));
		Assert.Equal (3, PlayerPrefs.GetInt ("TotalLevelsUnlocked"));
		Assert.Equal ("Congratulations! You have got $  120 Reward", Text ("LevelCompleteText"));
		Assert.True (Bus.GetComponent<Rigidbody> ().isKinematic && Play.Active ("LevelCompleteDialog") && Sound ("LevelCompleteSound").isPlaying);
		// The interstitial comes between 1.4 and 1.6 seconds after completion.
		Play.Wait (1.4f);
		Assert.Equal (0, Play.Count ("Ad: interstitial 2"));
		Play.Wait (0.2f);
		Assert.Equal (1, Play.Count ("Ad: interstitial 2"));
		Start (1);
		Game.GameComplete ();
		Assert.Equal (230, PlayerPrefs.GetInt ("XP"));
		Assert.Equal (3, PlayerPrefs.GetInt ("TotalLevelsUnlocked"));
	}

	[Fact]
	public void GameOverShowsTheModesFailDialogAndSilencesTheBus ()
	{
		Started ();
		// In level mode, game over shows the fail dialog, hides the dashboard and stops the bus
		// audio; about 1.1 s later the fail sound's volume reads 0.
		Game.GameOver ();
		Assert.True (Play.Active ("LevelFailDialog") && Sound ("LevelFailSound").isPlaying);
		Assert.False (Play.Active ("DashBoard") || Bus.GetComponent<AudioSource> ().isPlaying);
		Play.Wait (1.1f);
		Assert.Equal (0, Sound ("LevelFailSound").volume);
		// Free mode instead shows the bus-drop screen, keeps the dashboard and skips the fail
		// dialog.
		PlayerPrefs.SetInt ("FreeMode", 1);
		Play.Load ("Gameplay");
		Game.GameOver ();
		Assert.True (Play.Active ("FreeModeBusDrop") && Play.Active ("DashBoard"));
		Assert.False (Play.Active ("LevelFailDialog"));
	}

	[Fact]
	public void EvadeUIHidesTheBarsAndPauseAndStopsTheGame ()
	{
		Started ();
		// ShowEvadeUI hides the bars and pause button and clears IsGameStarted.
		Game.ShowEvadeUI ();
		Assert.False (Play.Active ("TimeBar") || Play.Active ("GasBar") || Play.Active ("PauseButton") || Game.IsGameStarted);
	}

	[Fact]
	public void ParkingFillsWhileTheBusStaysSlowInsideThenCompletesOnce ()
	{
		Started ();
		GameObject zone = Engine.Find ("ParkingZone");
		Image fill = Engine.Find ("ParkingFill").GetComponent<Image> ();
		Collider bus = Bus.GetComponent<Collider> ();
		// Trigger messages carry the bus collider straight to the zone. One second inside fills
		// the bar to 0.3; at that rate it is full after about 3.3 s, within the final 3.5 s wait.
		zone.SendMessage ("OnTriggerEnter", bus);
		Play.Wait (1);
		Assert.Equal (0.3f, fill.fillAmount, 2);
		// A CarSpeed of 1 empties the bar within one step.
		PlayerPrefs.SetFloat ("CarSpeed", 1);
		Play.Wait (Program.Step);
		Assert.Equal (0, fill.fillAmount);
		PlayerPrefs.SetFloat ("CarSpeed", 0.5f);
		Play.Wait (1);
		// Leaving the zone also empties the bar.
		zone.SendMessage ("OnTriggerExit", bus);
		Play.Wait (Program.Step);
		Assert.Equal (0, fill.fillAmount);
		zone.SendMessage ("OnTriggerEnter", bus);
		Play.Wait (3.5f);
		Assert.True (Play.Active ("LevelCompleteDialog"));
		Assert.Null (Engine.Find ("ParkingZone"));
		Assert.Equal (1, Play.Count ("Analytics: completed"));
	}

	[Fact]
	public void FuelStationRefillsForHundredXPOrSaysNotEnoughCash ()
	{
		// 150 XP pays for one 100 XP refill but not a second.
		PlayerPrefs.SetInt ("XP", 150);
		Started ();
		GameObject station = Engine.Find ("GasStation");
		Game.GasFiller.fillAmount = 0.5f;
		float time = Game.totalTime;
		station.SendMessage ("OnTriggerEnter", Bus.GetComponent<Collider> ());
		// The gauge appears between 1.9 and 2.1 s after entry, as the animated camera takes over
		// and the bus turns kinematic.
		Play.Wait (1.9f);
		Assert.False (Play.Active ("GasGaugeBar"));
		Play.Wait (0.2f);
		Assert.True (Play.Active ("GasGaugeBar") && Play.Active ("AnimatedCamera") && Bus.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (Play.Active ("Main Camera"));
		Play.Wait (5);
		Assert.Equal (1, Game.GasFiller.fillAmount, 2);
		// The clock gains 50 s while 1.9 + 0.2 + 5 = 7.1 s pass, and the station's collider and
		// renderer are switched off.
		Assert.Equal (time + 50 - 7.1f, Game.totalTime, 1);
		Assert.False (station.GetComponent<BoxCollider> ().enabled || station.GetComponent<MeshRenderer> ().enabled || Bus.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (Play.Active ("Main Camera"));
		Assert.Equal (150, PlayerPrefs.GetInt ("XP"));
		// XP is charged only about a second after the refill ends: 150 to 50.
		Play.Wait (1);
		Assert.Equal (50, PlayerPrefs.GetInt ("XP"));
		Assert.Equal ("50", Text ("XPText"));
		// Reloading keeps the stored XP, so 50 is too little and only the NotEnoughCash notice
		// shows, for about 4 s.
		Started ();
		Engine.Find ("GasStation").SendMessage ("OnTriggerEnter", Bus.GetComponent<Collider> ());
		Assert.True (Play.Active ("NotEnoughCash"));
		Play.Wait (4.1f);
		Assert.False (Play.Active ("NotEnoughCash") || Play.Active ("GasGaugeBar"));
		Assert.Equal (50, PlayerPrefs.GetInt ("XP"));
	}

	[Fact]
	public void TrailerCouplesOnceAtTheJointAndGoOnShowsTheWayToParking ()
	{
		Started ();
		GameObject front = Engine.Find ("Front");
		Collider joint = Engine.Find ("TrailerJoint").GetComponent<Collider> ();
		// The bus collider does nothing; only the TrailerJoint couples, and sending it twice
		// checks that coupling happens once.
		front.SendMessage ("OnTriggerEnter", Bus.GetComponent<Collider> ());
		Assert.False (Play.Active ("FinalTruck"));
		front.SendMessage ("OnTriggerEnter", joint);
		front.SendMessage ("OnTriggerEnter", joint);
		Play.Wait (Program.Step);
		Assert.False (front.activeSelf || Play.Active ("Back"));
		Assert.Equal (Engine.Find ("FrontPos").transform.position, front.transform.position);
		Assert.True (Play.Active ("FinalTruck") && Play.Active ("ObjectiveDialog") && Game.isTrailerAttached);
		Assert.Equal ("Transport the millitary supplies to the destination", Text ("ObjectiveText"));
		Assert.Null (Engine.Find ("Chekpoint"));
		Assert.Equal (0, PlayerPrefs.GetInt ("IsForward", -1));
		// GoOn stores checkpoint status 1 and shows the camera view and parking position.
		Play.Get<JointScript> ().GoOn ();
		Assert.Equal (1, PlayerPrefs.GetInt ("CheckPointStatus"));
		Assert.True (Play.Active ("CameraView") && Play.Active ("ParkingPosition"));
	}

	[Fact]
	public void RockSlideStartsOnceWhenACarEnters ()
	{
		Started ();
		GameObject slide = Engine.Find ("RockSlide");
		Transform camera = Engine.Find ("Main Camera").transform;
		// The bus's root collider is ignored; the BusBody collider starts the slide, which
		// vibrates, shows the warning and frees every rock.
		slide.SendMessage ("OnTriggerEnter", Bus.GetComponent<Collider> ());
		Assert.False (Play.Active ("Warning"));
		slide.SendMessage ("OnTriggerEnter", Engine.Find ("BusBody").GetComponent<Collider> ());
		Assert.Contains ("Vibrate", Play.Log);
		Assert.True (Play.Active ("Warning"));
		Assert.DoesNotContain (Engine.Find ("Rocks").GetComponentsInChildren<Rigidbody> (), r => r.isKinematic);
		// The camera is shaken off zero, the trigger is destroyed, and within the next half second
		// the camera returns to zero.
		Play.Wait (0.1f);
		Assert.NotEqual (new Vector3 (0, 0, 0), camera.localPosition);
		Assert.Null (Engine.Find ("RockSlide"));
		Play.Wait (0.5f);
		Assert.Equal (new Vector3 (0, 0, 0), camera.localPosition);
	}

	[Fact]
	public void AHurdleInTheDropZoneEndsTheGameOnce ()
	{
		Started ();
		GameObject zone = Engine.Find ("DropZone");
		Collider crate = Engine.Find ("Crate").GetComponent<Collider> ();
		// The crate enters twice, yet the failure is logged once; the zone is gone after a step.
		zone.SendMessage ("OnTriggerEnter", crate);
		zone.SendMessage ("OnTriggerEnter", crate);
		Assert.True (Game.isGameComplete && Play.Active ("LevelFailDialog") && Sound ("DropSound").isPlaying);
		Assert.Equal (1, Play.Count ("Analytics: failed"));
		Play.Wait (Program.Step);
		Assert.Null (Engine.Find ("DropZone"));
	}
}
