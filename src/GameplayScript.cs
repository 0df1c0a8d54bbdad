/*
 * Runs one gameplay scene for the BUS vehicle. Start reads saved preferences to choose either a
 * numbered level, with its own time limit, spawn point and weather, or free mode, with a random
 * spawn and weather picked from a menu. Update then counts down the timer, drains fuel and watches
 * how far the bus rolls. Button handlers pause, restart, switch control schemes and gears. Other
 * scripts reach the running instance through the static gsh to end the level, refuel or show
 * dialogs. Each ending path sets isGameComplete, which stops the timer and fuel checks; a time-out
 * first offers a rewarded video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GameplayScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the instance that woke last; GasFillingHandler refuels and adds time through
	/// it, so it is null until a GameplayScript has woken.
	/// </summary>
	public static GameplayScript gsh;

    public GameObject DashBoard;
    public GameObject WatchVideoButton;

	/// <summary>
	/// HUD objects that ShowControls and HideControls toggle together; HidePauseDialog also hides
	/// element 1, so this array needs at least two entries.
	/// </summary>
	public GameObject[] remainingControls;
	public int loadLevelNumber = 1;
	public GameObject ObjectiveDialog;
	public GameObject pauseDialog;
	public GameObject LevelFailDialog;
	public GameObject FreeModeBusDrop;
	public GameObject LevelFailFuelDialog;
	public GameObject LevelCompleteDialog;
	public GameObject loading;
	/// <summary>
	/// Control-scheme roots that ShowControls picks at index SelectedControls - 1; this is separate
	/// from controlsArr, which SetControls switches.
	/// </summary>
	public GameObject[] controls;
	public GameObject MainCamera;
	public Text objectiveText;
	public GameObject Arrow;
	public GameObject[] SpawnPointsFreeMode;
	public bool isGameComplete;

	private int selectedControls = 0;
	public GameObject[] controlsArr;
	public GameObject ControlsButton;
	public Sprite control1;
	public Sprite control2;

	public GameObject Map;
	public GameObject playerdot;

	public Material currentMat;
	public Material fakeCarMat;
	public Material SkyBox; 
	public Material nightSkyBox; 
	public Material DaySkyBox;

	public GameObject Rain;
	public GameObject SnowFall;

	public Camera main_cam;
	public Camera animatedCam;
	public GameObject directionalLight;

	public GameObject TimeBar;

	public GameObject WatchVideoDialogue;

	public Text TimeText;
	public GameObject GasBar;
	public Image GasFiller;
	public Text GameOverText;
	/// <summary>
	/// Seconds left. It is set from levelTime per level and to 200000 in free mode, reset to 60
	/// after a rewarded video, and raised by 50 at a gas station.
	/// </summary>
	public float totalTime;


	public GameObject[] ArmyTroops;
	public GameObject[] logsToCarry;
	/// <summary>
	/// Counts frames the bus spends tilted past the roll limit in Update, wrapping back to 0 at
	/// 150.
	/// </summary>
	private int countToGameFail =0;


	/// <summary>
	/// Remembers that rain was on when SnowFallStart hid it, so SnowFallStop can turn it back on.
	/// </summary>
	private bool isRaining = false;

	/// <summary>
	/// Time limit in seconds per level, indexed by level number minus 1, the same as levels and
	/// SpownPoint.
	/// </summary>
	public float[] levelTime;
	public GameObject[] levels;
    public GameObject[] SpownPoint;
	public GameObject BUS;


	private float zAxis =0;
	    
	public bool IsGameStarted;
    public GameObject PauseButton;
	public bool isTrailerAttached = false;
	public Image GearButton; 
	public Sprite gearF;
	public Sprite gearR;
	private int levelNumber;

    /// <summary>
    /// Current gear as GearButtonClicked last set it; Start resets it to forward together with the
    /// saved IsForward flag.
    /// </summary>
    private bool isForward;
	public GameObject ReverseSound;
	public GameObject buttonClickSound;
	public GameObject GP;
	public GameObject Sound;
	public GameObject Music;

	public GameObject LevelCompelete;
	public GameObject LevelFail;
	public GameObject ThunderStorm;


	public GameObject brakeSound;
	private bool callonce;


    /// <summary>
    /// Paired with OnDisable, so HasWatchedVideo receives the rewarded-video completion only while
    /// this component is enabled, and no handler stays on the static event after the scene goes
    /// away.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += HasWatchedVideo; //Subscribing video completion event to a method

    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= HasWatchedVideo; // un-subscribing the event to avoid leakage
    }
    void Awake()
	{

		gsh = this;


	}
    
	void Start ()
	{

		callonce = false;
		// Restart and home clear isGameComplete, so after a time-out the old scene's last frames
		// freeze time again before this one loads.
		Time.timeScale = 1;
        MainMenuScript.MMadbool = true;

		
		if (PlayerPrefs.GetInt ("Sound", 1) == 0) {
			
            Sound.SetActive(false);
            
		} else {
            
			Sound.SetActive(true);
		}
			
		
		countToGameFail = 0;
		zAxis = 0;


		isForward = true;

		// With music off, the bus's engine sound handler is turned off; with sound off, the brake
		// source is muted rather than disabled.
		if (PlayerPrefTags.isMusicOn) {

		} else {

			BUS.GetComponent<BusEngineSoundHandler> ().enabled = false;
		}
			
		if(!PlayerPrefTags.isSoundOn)
			brakeSound.GetComponent<AudioSource>().volume = 0;
		
		isTrailerAttached = false;
		ThunderStorm.SetActive (false);
        IsGameStarted = false;
		// The default of 1 picks the first scheme; SetControls needs 1 or 2, and
		// ControlSelectedButtonClicked keeps the value in that range.
		selectedControls = PlayerPrefs.GetInt ("SelectedControls", 1);
		SetControls ();
        isGameComplete = false;
        if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
		{
            levelNumber = PlayerPrefs.GetInt ("CurrentLevel", 1);
			CustomAnalytics.logLevelStarted ("Level Number", "" + levelNumber);
			
			// Only the level at index levelNumber - 1 is turned on. CurrentLevel must lie between
			// 1 and the length of levels, levelTime and SpownPoint, or the indexing throws.
			for (int i = 0; i < levels.Length; i++) {
				
				if (i == levelNumber - 1) {
                    levels[i].SetActive(true);

                }

            }
            totalTime = levelTime[levelNumber - 1];
            BUS.transform.position = SpownPoint[levelNumber - 1].transform.position;
            BUS.transform.eulerAngles = SpownPoint[levelNumber - 1].transform.eulerAngles;
            PlayerPrefs.SetInt("IsForward", 1 );
			// Weather is chosen by level number. The groups are separate ifs, not else-ifs, so a
			// level in two lists gets both: level 7 gets the day sky and snow from the second
			// block, then rain from the fourth. A level in no list, such as 5, keeps the scene's
			// own sky, light and effects.
			if (levelNumber == 1 || levelNumber == 2 || levelNumber == 11 || levelNumber == 17 || levelNumber == 21)
			{	
				
				PlayerPrefTags.isNightScene  = false;
                Rain.SetActive(false);
				main_cam.GetComponent<Skybox> ().material = DaySkyBox;
				animatedCam.GetComponent<Skybox> ().material = DaySkyBox;

			}
            if (levelNumber ==4 || levelNumber == 7 || levelNumber ==12 || levelNumber == 19  )
			{
				PlayerPrefTags.isNightScene  = false;
                Rain.SetActive(false); 
				main_cam.GetComponent<Skybox> ().material = DaySkyBox;
				animatedCam.GetComponent<Skybox> ().material = DaySkyBox;
				SnowFall.SetActive (true);
			}
            if (levelNumber ==3 || levelNumber == 6 || levelNumber == 8 || levelNumber == 14 || levelNumber ==22)
			{	 
				main_cam.GetComponent<Skybox> ().material = nightSkyBox;
				animatedCam.GetComponent<Skybox> ().material = nightSkyBox;
          	    PlayerPrefTags.isNightScene  = true;
                Rain.SetActive(false);

                directionalLight.SetActive (false);
				RenderSettings.ambientLight=new Color32(94,109,167,255);
								

			}
            if (levelNumber == 7 || levelNumber == 9 || levelNumber == 13 || levelNumber == 16 )
			{	
				
				Rain.SetActive (true);
				main_cam.GetComponent<Skybox> ().material = DaySkyBox;
				animatedCam.GetComponent<Skybox> ().material = DaySkyBox;
				RenderSettings.ambientLight=new Color32(94,109,167,255);
			}
            if (levelNumber == 10 || levelNumber == 15 || levelNumber == 18 || levelNumber == 20 )
			{
				
				Rain.SetActive (true);
				main_cam.GetComponent<Skybox> ().material = nightSkyBox;
				PlayerPrefTags .isNightScene = true;
				animatedCam.GetComponent<Skybox> ().material = nightSkyBox;
				directionalLight.SetActive (false);
				RenderSettings.ambientLight=new Color32(94,109,167,255);
                ThunderStorm.SetActive(true);

            }
         
            // Levels open on the objective dialog with IsGameStarted still false, so the timer and
            // fuel stay still until okButtonClicked.
            ShowObjectiveDialog();
        }
		else if(PlayerPrefs.GetInt("FreeMode", 0) == 1)
		{
            // Free-mode weather comes from the Weather value saved by Sunny, RainyDay, Night or
            // RainyNight before they reload the scene: 0 day, 1 rain, 2 night, 3 rainy night with
            // thunder.
            if (PlayerPrefs.GetInt("Weather", 0) == 0)
            {
				PlayerPrefTags .isNightScene = false;
                Rain.SetActive(false);
                main_cam.GetComponent<Skybox>().material = DaySkyBox;
                animatedCam.GetComponent<Skybox>().material = DaySkyBox;
            }
            if (PlayerPrefs.GetInt("Weather", 0) == 2)
            {
                main_cam.GetComponent<Skybox>().material = nightSkyBox;
				PlayerPrefTags .isNightScene = true;
                Rain.SetActive(false);
                animatedCam.GetComponent<Skybox>().material = nightSkyBox;
                directionalLight.SetActive(false);
                RenderSettings.ambientLight = new Color32(94, 109, 167, 255);
            }
            if (PlayerPrefs.GetInt("Weather", 0) == 1)
            {

                Rain.SetActive(true);
                main_cam.GetComponent<Skybox>().material = DaySkyBox;
                animatedCam.GetComponent<Skybox>().material = DaySkyBox;
                RenderSettings.ambientLight = new Color32(94, 109, 167, 255);
            }
            if (PlayerPrefs.GetInt("Weather", 0) == 3)
            {

                Rain.SetActive(true);
                main_cam.GetComponent<Skybox>().material = nightSkyBox;
				PlayerPrefTags .isNightScene = true;
                animatedCam.GetComponent<Skybox>().material = nightSkyBox;
                directionalLight.SetActive(false);
                RenderSettings.ambientLight = new Color32(94, 109, 167, 255);
                ThunderStorm.SetActive(true);
            }
            FreeMode();
        }
    }

    /// <summary>
    /// Free mode skips the objective dialog and starts at once; 200000 seconds is about 55 hours on
    /// the clock.
    /// </summary>
    public void FreeMode()
    {
        totalTime = 200000;
		IsGameStarted = true;
		PlayerPrefs.SetInt("IsForward", 1);
        // Random.Range with int arguments excludes the upper bound, so every spawn point can be
        // picked; the array must not be empty.
        int spawnIndex = UnityEngine.Random.Range(0, SpawnPointsFreeMode.Length);
        BUS.transform.position = SpawnPointsFreeMode[spawnIndex].transform.position;
        BUS.transform.eulerAngles = SpawnPointsFreeMode[spawnIndex].transform.eulerAngles;
        ShowControls();
        Arrow.SetActive(false);
    }



    // Update is called once per frame
    void Update()
	{
        if (!isGameComplete && IsGameStarted)
        {
            // Once totalTime drops below zero, WatchvideoOnTimeOver runs every frame. This
            // continues until HasWatchedVideo sets the time to 60 or NoWatchVideoClicked ends the
            // level through TimeOver.
            if (totalTime >= 0)
            {
                totalTime -= Time.deltaTime;
                TimeText.text = ToMinuteSeconds(totalTime);
                // Drains 0.002 of the bar per second, so a full tank lasts 500 seconds (about 8
                // min 20 s) of level play. Free mode hides the gas bar and never runs dry.
                if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
                    GasFiller.fillAmount -= 0.002f * Time.deltaTime;
            }
            else
            {
				WatchvideoOnTimeOver ();
            }


        }

        // Image.fillAmount is clamped to 0..1, so the drain lands exactly on 0.
        // ShowRanOutFuelDialog sets isGameComplete, so this fires only once.
        if (GasFiller.fillAmount == 0 && !isGameComplete)
		{
			Debug.Log ("fuel khatam");
            ShowRanOutFuelDialog();
		}
   
		zAxis = BUS.transform.localEulerAngles.z;

		// localEulerAngles.z lies in 0..360, so this range means the bus has rolled more than 50
		// degrees one way or more than 70 (360 - 290) the other way.
		if (zAxis > 50 && zAxis < 290) {

           	countToGameFail++;

			if(countToGameFail== 150)
            {
				countToGameFail = 0;
			}


		}

	}


    /// <summary>
    /// Saves and applies selectedControls, which must be 1 or 2. It turns on controlsArr at
    /// selectedControls - 1 and sets the vehicle input's steering flag. The button shows the sprite
    /// of the other scheme, the one a click switches to.
    /// </summary>
    void SetControls()
    {
        PlayerPrefs.SetInt("SelectedControls", selectedControls);
		controlsArr[selectedControls - 1].SetActive(true);



		if (selectedControls == 1) {
			ControlsButton.GetComponent<Image> ().sprite = control2;
            BUS.GetComponent<EVP.VehicleStandardInput> ().steering = false;
		} else if (selectedControls == 2) {
 			ControlsButton.GetComponent<Image> ().sprite = control1;
			BUS.GetComponent<EVP.VehicleStandardInput> ().steering = true;

		}


    }
	/// <summary>
	/// Closing the objective dialog starts a level: it brings back the controls and lets Update run
	/// the timer and fuel.
	/// </summary>
	public void okButtonClicked()
	{
		if (PlayerPrefTags.isSoundOn) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		HideObjectiveDialog();
		IsGameStarted = true;
	}

	/// <summary>
	/// Freezes the bus body and slows time to 0.00001 rather than 0; resumeButtonClicked undoes
	/// both. At this scale, WaitForSeconds and Invoke delays barely advance.
	/// </summary>
	public void pauseButtonClicked()
	{
        BUS.GetComponent<EVP.RigidbodyPause>().pause = true;

		if (PlayerPrefTags.isSoundOn) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		CustomAnalytics.logDesignEvent("Pause Button Clicked");
		ConsoliPELDERIXUtills.showAd(3);

		Time.timeScale = 0.00001f;
		ShowPauseDialog();
	}
	/// <summary>
	/// Loads MainMenu directly rather than through the loading object, with LevelSelection set to 1
	/// and MMadbool cleared.
	/// </summary>
	public void NextButtonClicked()
	{
		isGameComplete = false;
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("LevelSelection", 1);

		MainMenuScript.MMadbool = false;

		Application.LoadLevel("MainMenu");
	}
    void WatchvideoOnTimeOver()
	{
		Time.timeScale = 0.00001f;
		WatchVideoDialogue.SetActive (true);
	}
	public void watchvideoClicked()
	{
		WatchVideoDialogue.SetActive (false);
		ConsoliPELDERIXUtills.showRewardedVideo();
	} 
   

	/// <summary>
	/// Rewarded-video callback. The 60 new seconds lift totalTime above zero, so Update stops
	/// calling WatchvideoOnTimeOver.
	/// </summary>
	void HasWatchedVideo()
	{
		   
        totalTime = 60;


        Time.timeScale = 1;
        WatchVideoDialogue.SetActive(false);
      
    }

	/// <summary>
	/// Time is restored before TimeOver so that its 1.5 s ad coroutines and the 1 s Invoke in
	/// ShowGameOverDialog run in real seconds.
	/// </summary>
	public void NoWatchVideoClicked()
	{
		Time.timeScale = 1;
		WatchVideoDialogue.SetActive (false);
		TimeOver ();

	}

	/// <summary>
	/// Reloads the current scene by saving its name under NextScene and turning on the loading
	/// object.
	/// </summary>
	public void restartButtonClicked()
	{
        DropPassenger.startRunning = false;
		isGameComplete = false;
        Time.timeScale = 1;
		if (PlayerPrefTags.isSoundOn) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		CustomAnalytics.logDesignEvent("Restart Button clicked");
		PlayerPrefs.SetString("NextScene", Application.loadedLevelName);
		loading.SetActive(true);
	}
	void StartFromCheckPoint()
	{
		
	}
	/// <summary>
	/// Each weather button saves the Weather value that Start reads in free mode, then reloads the
	/// scene through restartButtonClicked.
	/// </summary>
	public void Sunny()
	{
		CustomAnalytics.logDesignEvent("Sunny Weather");
		PlayerPrefs.SetInt("Weather", 0);
		restartButtonClicked();
	}
	public void RainyDay()
	{
		CustomAnalytics.logDesignEvent("Rainy Day ");
		PlayerPrefs.SetInt("Weather", 1);

		restartButtonClicked();
	}
	public void Night(){
		CustomAnalytics.logDesignEvent("Night Scene");
		PlayerPrefs.SetInt("Weather", 2);

		restartButtonClicked();
	}
	public void RainyNight(){
		
		CustomAnalytics.logDesignEvent("Rainy Night ");
		PlayerPrefs.SetInt("Weather", 3);

		restartButtonClicked();
	}

	/// <summary>
	/// Rain is hidden while snow falls, and SnowFallStop turns it back on only if it was on before.
	/// </summary>
	public void SnowFallStart(){
		SnowFall.SetActive (true);
		if (Rain.activeSelf==true ) {
			isRaining=true;
			Rain.SetActive (false);
		}
		
	}
	public void SnowFallStop(){
		SnowFall.SetActive (false);
		if (isRaining == true) {
			Rain.SetActive (true);
		}
	}
	public void resumeButtonClicked()
	{
        BUS.GetComponent<EVP.RigidbodyPause>().pause = false;

		if (PlayerPrefTags.isSoundOn) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		Time.timeScale = 1f;
		HidePauseDialog();
	}
	/// <summary>
	/// Works like restart but goes to MainMenu, and clears CheckPointStatus, which JointScript.GoOn
	/// sets to 1.
	/// </summary>
	public void homeButtonClicked()
	{
		PlayerPrefs.SetInt ("CheckPointStatus", 0);
        DropPassenger.startRunning = false;
		isGameComplete = false;
        Time.timeScale = 1;

       
		if (PlayerPrefTags.isSoundOn) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		CustomAnalytics.logDesignEvent("Back to main  menu");
		PlayerPrefs.SetString("NextScene", "MainMenu");
		loading.SetActive(true);
	}

	public void ShowObjectiveDialog()
	{
		HideControls();

		ObjectiveDialog.SetActive(true);

	}
	public void HideObjectiveDialog()
	{
		
		ShowControls();

		ObjectiveDialog.SetActive(false);

	}
	public void ShowPauseDialog()
	{
		
		ShowControls();

		pauseDialog.SetActive(true);
		
	}
	public void HidePauseDialog()
	{

		ShowControls();

		pauseDialog.SetActive(false);
	    remainingControls[1].SetActive (false);


	}
	/// <summary>
	/// Ends a failed run; setting isGameComplete first stops the timer and fuel checks in Update.
	/// setVolume mutes the fail clip after 1 second, and Invoke finds it by name. Free mode shows
	/// FreeModeBusDrop and keeps the dashboard.
	/// </summary>
	public void ShowGameOverDialog()
	{
		
		isGameComplete = true;
        
        FindObjectOfType<AllEngineSounds>().DisableAllSounds();

        if (PlayerPrefTags.isMusicOn) {
			LevelFail.GetComponent<AudioSource> ().Play ();
			Invoke ("setVolume", 1);
		}

		Debug.Log ("Showing  Fail AD");
		HideControls();

		CustomAnalytics.logLevelFailed ("Level Number", "" + levelNumber);
		ConsoliPELDERIXUtills.showAd(2);

        if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
        {
            LevelFailDialog.SetActive(true);
			DashBoard.SetActive (false);
        }
        else if (PlayerPrefs.GetInt("FreeMode", 0) == 1)
        {
            FreeModeBusDrop.SetActive(true);
        }


	}

    /// <summary>
    /// Same ending as ShowGameOverDialog for an empty tank, but LevelFailFuelDialog is shown in
    /// both modes and the dashboard is hidden only in level mode.
    /// </summary>
    public void ShowRanOutFuelDialog()
    {
        isGameComplete = true;
        FindObjectOfType<AllEngineSounds>().DisableAllSounds();
        if (PlayerPrefTags.isMusicOn) {
			LevelFail.GetComponent<AudioSource> ().Play ();
			Invoke ("setVolume", 1);
		}

		Debug.Log ("Showing  Fail AD");
        HideControls();
		CustomAnalytics.logDesignEvent ("ran out of fuel");
		CustomAnalytics.logLevelFailed ("Level Number", "" + levelNumber);
		ConsoliPELDERIXUtills.showAd(2);

        if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
        {
            LevelFailFuelDialog.SetActive(true);
			DashBoard.SetActive (false);
        }
        else if (PlayerPrefs.GetInt("FreeMode", 0) == 1)
        {
            LevelFailFuelDialog.SetActive(true);
        }
    }

	void setVolume()
	{
		LevelFail.GetComponent<AudioSource> ().volume =0;
	}
	public void ShowLevelCompleteDialog()
	{
		HideControls();

		LevelCompleteDialog.SetActive(true);
	}

	/// <summary>
	/// Shows the time and gas bars only in level mode, then the saved control scheme and all of
	/// remainingControls; SelectedControls must be 1 or 2 for the index below.
	/// </summary>
	public void ShowControls()
	{
        if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
        {
            TimeBar.SetActive(true);
            GasBar.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("FreeMode", 0) == 1)
        {
            TimeBar.SetActive(false);
            GasBar.SetActive(false);
        }

		int controlsIndex = PlayerPrefs.GetInt("SelectedControls", 1);
		controls[controlsIndex - 1].SetActive(true);

        foreach (GameObject remainingControl in remainingControls)
		{
            remainingControl.SetActive(true);
		}
	}


	/// <summary>
	/// Hides every element ShowControls shows, plus the gear button, which ShowControls does not
	/// turn back on.
	/// </summary>
	public void HideControls()
	{
        GearButton.gameObject.SetActive(false);
		TimeBar.SetActive(false);
		GasBar.SetActive(false);


		foreach (GameObject control in controls)
		{
			control.SetActive(false);
		}

		foreach (GameObject r in remainingControls)
		{
			r.SetActive(false);
		}
	}

	/// <summary>
	/// Clearing IsGameStarted stops the timer and fuel drain in Update without ending the level.
	/// </summary>
	public void ShowEvadeUI()
	{
		TimeBar.SetActive(false);
		GasBar.SetActive(false);
		IsGameStarted = false;
        PauseButton.SetActive(false);
	}

    public void HideEvadeUI()
    {

    }
	void StartEvading()
	{
		isGameComplete = true;
		HideControls();
    }

	/// <summary>
	/// Adds xpEachLevel[level - 1] to the saved XP. It unlocks the next level only when the highest
	/// unlocked one is finished: with TotalLevelsUnlocked at 5, clearing level 5 makes it 6, but
	/// replaying level 3 leaves it at 5. The bus is then made kinematic so it stays where it is.
	/// </summary>
	public void GameComplete()
	{
		isGameComplete = true;
        int level = PlayerPrefs.GetInt("CurrentLevel", 1);

		levelCopmText.text = "Congratulations! You have got $  "+xpEachLevel[level-1].ToString()+" Reward";

		int savedXP = PlayerPrefs.GetInt("XP", 0);

		savedXP = savedXP + xpEachLevel[level-1];

		PlayerPrefs.SetInt("XP", savedXP);

        int levelsUnlocked = PlayerPrefs.GetInt("TotalLevelsUnlocked", 1);
        if(level == levelsUnlocked)
        {
            levelsUnlocked += 1;
            PlayerPrefs.SetInt("TotalLevelsUnlocked", levelsUnlocked);
        }
       
		CustomAnalytics.logLevelCompleted ("Level Number", "" + PlayerPrefs.GetInt ("CurrentLevel", 1));
		 BUS.GetComponent<Rigidbody> ().isKinematic = true; 

		if (PlayerPrefTags.isMusicOn) {
			LevelCompelete.GetComponent<AudioSource> ().Play ();
		}
		ShowLevelCompleteDialog();
		// The coroutine is started by name, so this string must match showAd_delay.
		StartCoroutine ("showAd_delay", 1.5f );

	}
	public void ShowGameCompleteAd()
	{
		ConsoliPELDERIXUtills.showAd(2);
	}

	public void ShowGameGameOverAd()
	{
		ConsoliPELDERIXUtills.showAd(2);
	}


	/// <summary>
	/// WaitForSeconds uses scaled time, so this delay stretches if timeScale is lowered in the
	/// meantime.
	/// </summary>
	IEnumerator showAd_delay(float sec)
	{
		yield return new WaitForSeconds (sec);
		ConsoliPELDERIXUtills.showAd(2);

	}

	public void GameOver()
	{
		isGameComplete = true;
		ShowGameOverDialog();
		StartCoroutine ("showAd_delay", 1.5f );

    }
	
	/// <summary>
	/// Plays the fail clip, then GameOver shows the fail dialog, and the text set afterwards
	/// replaces GameOverText. Counting GameOver's own coroutine and the direct call in
	/// ShowGameOverDialog, showAd(2) is called three times in all.
	/// </summary>
	public void TimeOver()
	{

		if (PlayerPrefTags.isMusicOn) {
			LevelFail.GetComponent<AudioSource> ().Play ();			
		}

		isGameComplete = true;

		print("time out called ");
		CustomAnalytics.logDesignEvent ("level Failed Because of Time Over");
		GameOver();
        GameOverText.text = "Time Over!!!";

		StartCoroutine ("showAd_delay", 1.5f );
        Debug.Log("Ad Again n Again, but why???? "); 
	}
    /// <summary>
    /// Cycles 1 to 2 and back to 1, hiding the old scheme's object before SetControls shows the new
    /// one.
    /// </summary>
    public void ControlSelectedButtonClicked()
    {
		if (PlayerPrefTags.isSoundOn) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}

        controlsArr[selectedControls - 1].SetActive(false);

        selectedControls++;
        if (selectedControls == 3)
        {
            selectedControls = 1;
        }
        
        SetControls();
    }
	public void HideTimeBar()
	{
		TimeBar.SetActive(false);
		GasBar.SetActive(false);
	}

	/// <summary>
	/// Truncates toward zero and pads single-digit seconds: 125.7 gives 2 minutes and 5 seconds,
	/// shown as "2 : 05", while 610 gives "10 : 10".
	/// </summary>
	private string ToMinuteSeconds(float time)
	{
		int minutes = (int) (time / 60);
		int seconds = (int)(time % 60);
		if (seconds >= 10)
		{
			return "" + minutes + " : " + seconds;
		}
		else
		{
			return "" + minutes + " : 0" + seconds;
		}
	}
	/// <summary>
	/// Toggles the vehicle input's _factor between -1 and 1 and saves IsForward to match. The
	/// reverse sound plays only with sound on, but it is stopped on each switch back to forward.
	/// JointScript also calls this after the trailer is attached.
	/// </summary>
	public void GearButtonClicked()
	{
        if (isForward)
        {
			if (PlayerPrefTags.isSoundOn) {
				ReverseSound.GetComponent<AudioSource> ().Play ();
			}

            BUS.GetComponent<EVP.VehicleStandardInput>()._factor =-1;
			isForward = false;
			GearButton.sprite = gearR;
			PlayerPrefs.SetInt("IsForward", 0);
		}
        else
        {
			BUS.GetComponent<EVP.VehicleStandardInput>()._factor =1;
			ReverseSound.GetComponent<AudioSource> ().Stop ();
			isForward = true;
			GearButton.sprite = gearF;
			PlayerPrefs.SetInt("IsForward", 1);

		}
	}
    /// <summary>
    /// Reward per level, indexed by level number minus 1; GameComplete adds it to the saved XP that
    /// gas stations spend.
    /// </summary>
    public int[] xpEachLevel;
	public Text levelCopmText;

}
