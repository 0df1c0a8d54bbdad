/*
 * Loads the MainMenu and LevelSelection scenes and checks how they restore stored settings, count
 * starts for the rate prompt, show ads, open addresses and change scenes. Each test begins from
 * Play.Reset, so preferences are at their defaults and purchases unpaid; a test sets static flags
 * such as MMadbool or paid before loading to pick a path. Many checks read the console log, where
 * Count returns how many times a substring occurs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	public MenuTests ()
	{
		Play.Reset ();
	}

	static MainMenuScript Menu => Play.Get<MainMenuScript> ();
	/// <summary>
	/// Looks the object up by name on every call, so it reaches the current scene.
	/// </summary>
	static bool Playing (string name) => Engine.Find (name).GetComponent<AudioSource> ().isPlaying;

	[Fact]
	public void StartRestoresSoundAndMusicOnByDefaultAndShowsOneAdFromGameplay ()
	{
		// A set MMadbool before loading leads to one interstitial, and the start clears the flag;
		// by default sound and music are on, the music loops, a banner shows and RemoveAds is
		// visible.
		MainMenuScript.MMadbool = true;
		Play.Load ("MainMenu");
		Assert.True (Play.Active ("SoundOn") && !Play.Active ("SoundOff") && Play.Active ("MusicOn") && !Play.Active ("MusicOff"));
		Assert.True (Playing ("MM") && Engine.Find ("MM").GetComponent<AudioSource> ().loop);
		Assert.Contains ("Ad: banner shown", Play.Log);
		Assert.Equal (1, Play.Count ("Ad: interstitial"));
		Assert.False (MainMenuScript.MMadbool);
		Assert.True (Play.Active ("RemoveAds"));
	}

	[Fact]
	public void StartRestoresStoredOffSettingsAndKeepsRemoveAdsHiddenOnceBought ()
	{
		// Stored zeros turn both settings and their static flags off; a stored removeAds hides the
		// button and no interstitial is shown.
		PlayerPrefs.SetInt ("Sound", 0);
		PlayerPrefs.SetInt ("Music", 0);
		PlayerPrefs.SetInt ("removeAds", 1);
		Play.Load ("MainMenu");
		Assert.True (!Play.Active ("SoundOn") && Play.Active ("SoundOff") && !Play.Active ("MusicOn") && Play.Active ("MusicOff"));
		Assert.False (Playing ("MM") || PlayerPrefTags.isSoundOn || PlayerPrefTags.isMusicOn);
		Assert.Equal (0, Play.Count ("Ad: interstitial"));
		Assert.False (Play.Active ("RemoveAds"));
	}

	[Fact]
	public void SoundAndMusicTogglesFlipTheirSettingAndStoreIt ()
	{
		Play.Load ("MainMenu");
		// Each function flips its setting and stores it, so a pair of calls turns both off (sum 0)
		// and a second pair back on (sum 2).
		Menu.SoundFunction ();
		Menu.musicFunction ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound", 1) + PlayerPrefs.GetInt ("Music", 1));
		Assert.False (Play.Active ("Sound") || Play.Active ("SoundOn") || Play.Active ("MusicOn") || Playing ("MM"));
		Menu.SoundFunction ();
		Menu.musicFunction ();
		Assert.Equal (2, PlayerPrefs.GetInt ("Sound") + PlayerPrefs.GetInt ("Music"));
		Assert.True (Play.Active ("Sound") && Play.Active ("SoundOn") && Play.Active ("MusicOn") && Playing ("MM"));
		Assert.False (Play.Active ("SoundOff") || Play.Active ("MusicOff"));
	}

	[Fact]
	public void RatePromptComesEveryThirdStartAndNotNowPutsItOff ()
	{
		// The prompt shows on the third load and hides the main buttons; after NotNow it shows
		// again on the sixth load.
		Play.Load ("MainMenu");
		Play.Load ("MainMenu");
		Assert.False (Play.Active ("RateDialog"));
		Play.Load ("MainMenu");
		Assert.True (Play.Active ("RateDialog"));
		Assert.False (Play.Active ("PlayButton") || Play.Active ("SettingButton") || Play.Active ("AboutUsButton"));
		Menu.NotNowButtonClicked ();
		Assert.False (Play.Active ("RateDialog"));
		Assert.True (Play.Active ("PlayButton") && Play.Active ("SettingButton") && Play.Active ("AboutUsButton"));
		Play.Load ("MainMenu");
		Play.Load ("MainMenu");
		Assert.False (Play.Active ("RateDialog"));
		Play.Load ("MainMenu");
		Assert.True (Play.Active ("RateDialog"));
	}

	[Fact]
	public void RateFeedbackAndNeverEachEndThePrompt ()
	{
		foreach (string answer in new[] { "RatebuttonClicked", "SendFeedbackClicked", "neverButtonClicked" }) {
			// Each answer sets AlreadyRated, after which even a due count of 6 shows no prompt;
			// Rate and Never close the dialog while feedback leaves it open.
			PlayerPrefs.SetInt ("AlreadyRated", 0);
			PlayerPrefs.SetInt ("ShowRateDialog", 3);
			Play.Load ("MainMenu");
			typeof(MainMenuScript).GetMethod (answer).Invoke (Menu, null);
			Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
			Assert.Equal (answer != "SendFeedbackClicked", !Play.Active ("RateDialog"));
			PlayerPrefs.SetInt ("ShowRateDialog", 6);
			Play.Load ("MainMenu");
			Assert.False (Play.Active ("RateDialog"));
		}
		// Across the three answers the rating address opens once and the feedback email is logged
		// twice.
		Assert.Equal (1, Play.Count ("OpenURL https://store.example/rate"));
		Assert.Equal (2, Play.Count ("Feedback email"));
	}

	[Fact]
	public void MenuButtonsOpenTheirDialogsScenesAndAddresses ()
	{
		Play.Load ("MainMenu");
		Menu.SettingButtonClicked ();
		Assert.True (Play.Active ("SettingDialogue") && Playing ("buttonClickSound"));
		// HideDialogue hides the object it is given.
		Menu.HideDialogue (Engine.Find ("SettingDialogue"));
		Assert.False (Play.Active ("SettingDialogue"));
		Menu.MoreGameClicked ();
		Menu.PrivacyPolicyClicked ();
		Assert.Contains ("OpenURL https://store.example/more", Play.Log);
		Assert.Contains ("OpenURL http://studio.example/privacy/", Play.Log);
		Play.Wait (Program.Step);
		Assert.DoesNotContain ("Ad: exit", Play.Log);
		// The exit ad comes only after Escape is pressed and a frame runs.
		Engine.PressKey (KeyCode.Escape);
		Play.Wait (Program.Step);
		Assert.Contains ("Ad: exit", Play.Log);
		Engine.Find ("InAppSheet").SetActive (true);
		// Losing focus closes the in-app sheet.
		Engine.Find ("MainMenu").SendMessage ("OnApplicationFocus", false);
		Assert.False (Play.Active ("InAppSheet"));
		Menu.CarSelectionButtonClicked ();
		Assert.Equal ("TaxiSelection", Application.loadedLevelName);
	}

	[Fact]
	public void RemoveAdsUnpaidOnlyClosesTheSheetAndPaidRemovesAdsForGood ()
	{
		Play.Load ("MainMenu");
		Engine.Find ("InAppSheet").SetActive (true);
		// Unpaid, the sheet only closes; paid, the button is disabled, ads are removed and the
		// button stays hidden after a reload.
		Menu.RemoveAdsButtonClicked ();
		Assert.False (Play.Active ("InAppSheet"));
		Assert.True (Engine.Find ("RemoveAds").GetComponent<Button> ().interactable);
		Assert.False (ConsoliPELDERIXUtills.adsRemoved);
		PELDERIXInAppPurchases.paid = true;
		Engine.Find ("InAppSheet").SetActive (true);
		Menu.RemoveAdsButtonClicked ();
		Assert.False (Play.Active ("InAppSheet") || Engine.Find ("RemoveAds").GetComponent<Button> ().interactable);
		Assert.True (ConsoliPELDERIXUtills.adsRemoved);
		Play.Load ("MainMenu");
		Assert.False (Play.Active ("RemoveAds"));
	}

	[Fact]
	public void AnimationEventsStartTheNamedAnimatorsAndSkipAnAbsentArrow ()
	{
		Play.Load ("MainMenu");
		NextAnim events = Play.Get<NextAnim> ();
		// Each pair maps an animation-event method to the object whose Animator gets its start
		// flag; the assert message names any failing method.
		string[,] targets = { { "PlayAnim", "PlayButton" }, { "CarSelectionAnim", "carselection" }, { "RateAnim", "rate" }, { "LogoAnim", "RateLogo" }, { "LikeButtonAnim", "RateButton" }, { "NotNowButtonAnim", "NotnowButton" }, { "FeedbackButtonAnim", "FeedBackButton" }, { "LevelSelectionSelectButton", "Selectbutton" }, { "LevelBackBtnanim", "backButton" } };
		for (int i = 0; i < targets.GetLength (0); i++) {
			typeof(NextAnim).GetMethod (targets [i, 0]).Invoke (events, null);
			Assert.True (Engine.Find (targets [i, 1]).GetComponent<Animator> ().GetBool ("start"), targets [i, 0]);
		}
		events.PlayScrollSound ();
		Assert.True (Playing ("ScrollSound"));
		// With Left inactive, the arrow event still starts Right and leaves Left's flag false.
		Engine.Find ("Left").SetActive (false);
		events.rightleftbuttonanim ();
		Assert.False (Engine.Find ("Left").GetComponent<Animator> ().GetBool ("start"));
		Assert.True (Engine.Find ("Right").GetComponent<Animator> ().GetBool ("start"));
	}

	[Fact]
	public void LevelSelectionPlaysMusicAndOpensOnlyTheFirstLevelByDefault ()
	{
		// By default only level 1 is open, so Lock1 is hidden and Lock2 shown.
		Play.Load ("LevelSelection");
		Assert.True (Playing ("MM"));
		Assert.False (Play.Active ("Lock1"));
		Assert.True (Play.Active ("Lock2"));
	}

	[Fact]
	public void LevelButtonStoresTheLevelAndLoadsBusSelectionThroughLoading ()
	{
		Play.Load ("LevelSelection");
		// Level 4 is stored, an interstitial is shown and NextScene is set before Loading carries
		// on to the bus selection within 0.1 s.
		Play.Get<LevelSelectionScript> ().LevelButtonClicked (4);
		Assert.Equal (4, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Contains ("Ad: interstitial 5", Play.Log);
		Assert.Equal ("TaxiSelection", PlayerPrefs.GetString ("NextScene"));
		Assert.True (Engine.Find ("Loading").activeInHierarchy);
		Play.Wait (0.1f);
		Assert.Equal ("TaxiSelection", Application.loadedLevelName);
	}

	[Fact]
	public void BackReturnsToTheMainMenu ()
	{
		Play.Load ("LevelSelection");
		Play.Get<LevelSelectionScript> ().BackButtonClicked ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockAllLevelsUnlocksNothingUnpaidAndAllPaid ()
	{
		Play.Load ("LevelSelection");
		LevelSelectionScript screen = Play.Get<LevelSelectionScript> ();
		// Unpaid, nothing unlocks; paid, every lock hides, 25 levels are stored and the unlock
		// buttons are hidden and disabled.
		screen.unlockAllLevels ();
		Assert.True (Play.Active ("Lock2") && Play.Active ("unlockbutton"));
		PELDERIXInAppPurchases.paid = true;
		screen.unlockAllLevels ();
		Assert.DoesNotContain (screen.Locks, l => l.activeSelf);
		Assert.Equal (25, PlayerPrefs.GetInt ("TotalLevelsUnlocked"));
		Assert.False (Play.Active ("unlockbutton") || Engine.Find ("Button_unlockelevels").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void LoadingDrawsTheBarClippedToTheProgressThenLoadsTheNextScene ()
	{
		// Loading reads NextScene; after 0.04 s it has drawn the 640-wide bar and a 160-wide
		// quarter clipped to progress, and after another 0.04 s MainMenu is loaded.
		PlayerPrefs.SetString ("NextScene", "MainMenu");
		Play.Load ("LevelSelection");
		Engine.Find ("Loading").SetActive (true);
		Play.Wait (0.04f);
		Assert.Equal (new[] { new Rect (320, 630, 640, 36), new Rect (320, 630, 160, 36) }, GUI.drawn);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Play.Wait (0.04f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
