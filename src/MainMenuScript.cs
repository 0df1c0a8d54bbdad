/*
 * Runs the main menu. Awake loads the music and sound preferences into PlayerPrefTags and matches
 * the on/off icons to them. Start shows the banner and plays a one-time interstitial when the
 * static MMadbool flag is set, then decides from a visit counter whether to show the rate dialog.
 * Button handlers play the click sound when sound is on and then load scenes, open links or start
 * purchases. The purchase callbacks turn off ads for the SKUS[0] item and close inAppSheet.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour, IGSSInAppPurchases
{

		public GameObject PlayButton;
		public GameObject SettingButton;
		public GameObject RateButton;
		public GameObject RemoveAds;
		public GameObject aboutUsButton;

		public GameObject RateDialog;
		public GameObject Loading;

		public GameObject buttonClickSound;
		public GameObject MM;     //Background Music
		public GameObject Sound;  //Button Click sound
		public GameObject Music;  //  Music

		public GameObject SettingDialogue;

		public GameObject soundOn;
		public GameObject soundOff;

		public GameObject musicOn;
		public GameObject musicOff;
		public GameObject inAppSheet;
		public bool ClearPrefs = false;
		public static bool MMadbool = false;

		public TaxiSelectionScript TSS;

		/// <summary>
		/// A stored Music value other than 0 or 1 leaves isMusicOn as it was. Any non-zero Sound
		/// value counts as on.
		/// </summary>
		void Awake ()
		{

				int musicPref = PlayerPrefs.GetInt ("Music", 1);
				if (musicPref == 0) {
						PlayerPrefTags.isMusicOn = false;
						musicOn.SetActive (false);
						musicOff.SetActive (true);
				} else if (musicPref == 1) {
						PlayerPrefTags.isMusicOn = true;
						musicOn.SetActive (true);
						musicOff.SetActive (false);
				}
				int soundPref = PlayerPrefs.GetInt ("Sound", 1);
				if (soundPref == 0) {
						PlayerPrefTags.isSoundOn = false;
						soundOn.SetActive (false);
						soundOff.SetActive (true);				
				} else {						
						soundOn.SetActive (true);
						soundOff.SetActive (false);
						PlayerPrefTags.isSoundOn = true;
				}


				// This repeats the icon update above, and for music it also starts the looping
				// background track.
				if (PlayerPrefTags.isSoundOn) {
						soundOn.SetActive (true);
						soundOff.SetActive (false);

				} else {
						soundOn.SetActive (false);      
						soundOff.SetActive (true);

				}
				if (PlayerPrefTags.isMusicOn) {
						MM.GetComponent<AudioSource> ().Play ();
						MM.GetComponent<AudioSource> ().loop = true;
						musicOn.SetActive (true);
						musicOff.SetActive (false);
				} else {
						musicOn.SetActive (false);
						musicOff.SetActive (true);
				}

				HideRateDialog ();
		}

		void Start ()
		{
				ConsoliPELDERIXUtills.showBanner ();
				if (MMadbool) {
						ConsoliPELDERIXUtills.showAd (1);//for MainMenu (interstitial)
						Debug.Log ("MainMenu ad -coming from Gameplay");
						MMadbool = false;
				}
            
				// The counter starts at 1 and is saved one higher on each visit, so the stored
				// values read 1, 2, 3, … and the dialog opens when the value is 3, 6, 9 and so on,
				// until AlreadyRated is set.
				int rateCounter = PlayerPrefs.GetInt ("ShowRateDialog", 1);
				int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated", 0);
				if (alreadyRated == 0 && rateCounter % 3 == 0) {
						ShowRateDialog ();
				}
            
				rateCounter += 1;
				PlayerPrefs.SetInt ("ShowRateDialog", rateCounter);
				// removeAds defaults to 0, so the button stays visible until a purchase stores 1.
				if (PlayerPrefs.GetInt ("removeAds") == 1) {	
						RemoveAds.SetActive (false);
				}
          
		} 

		private void PurchaseFail ()
		{
             
				inAppSheet.SetActive (false);
		}

		/// <summary>
		/// Sound.SetActive turns the whole sound object on or off, and the choice is saved so the
		/// next Awake restores it.
		/// </summary>
		public void SoundFunction ()
		{
				if (PlayerPrefTags.isSoundOn) {
						soundOn.SetActive (false);
						soundOff.SetActive (true);
						Sound.SetActive (false);
						PlayerPrefTags.isSoundOn = false;
						PlayerPrefs.SetInt ("Sound", 0);
				} else if (!PlayerPrefTags.isSoundOn) {
						soundOn.SetActive (true);
						soundOff.SetActive (false);
						Sound.SetActive (true);
						PlayerPrefTags.isSoundOn = true;
						PlayerPrefs.SetInt ("Sound", 1);
				}
		}
		public void musicFunction ()
		{
				if (PlayerPrefTags.isMusicOn) {
						PlayerPrefTags.isMusicOn = false;
						musicOn.SetActive (false);
						musicOff.SetActive (true);
						MM.GetComponent<AudioSource> ().Stop ();
						PlayerPrefs.SetInt ("Music", 0);
				} else if (!PlayerPrefTags.isMusicOn) {
						musicOn.SetActive (true);
						musicOff.SetActive (false);            
						MM.GetComponent<AudioSource> ().Play ();
						MM.GetComponent<AudioSource> ().loop = true;
						PlayerPrefTags.isMusicOn = true;
						PlayerPrefs.SetInt ("Music", 1);
				}
		}

		public void SettingButtonClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				SettingDialogue.SetActive (true);  

		}

		public void PlayButtonClicked ()
		{	
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}	
				ConsoliPELDERIXUtills.hideBanner ();
				Application.LoadLevel ("LevelSelection");
		}

		public void CarSelectionButtonClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				Application.LoadLevel ("TaxiSelection");
		}

		public void RatebuttonClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				// Rating, sending feedback and choosing never all set AlreadyRated, which stops
				// the dialog from showing in Start.
				PlayerPrefs.SetInt ("AlreadyRated", 1);
				Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
				CustomAnalytics.logDesignEvent ("Rate us button clicked");
				HideRateDialog ();
		}
		public void SendFeedbackClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				PlayerPrefs.SetInt ("AlreadyRated", 1);
				ConsoliPELDERIXUtills.sendFeedbackEmail ();
		}

		public void NotNowButtonClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				HideRateDialog ();
		}

		public void neverButtonClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				ConsoliPELDERIXUtills.sendFeedbackEmail ();	
				HideRateDialog ();
				PlayerPrefs.SetInt ("AlreadyRated", 1);
		}

		public void RemoveAdsButtonClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[0].ID);
		}

		/// <summary>
		/// Saves removeAds = 1 and disables the button. ShowAll checks that same key before it
		/// shows the button again.
		/// </summary>
		public void RemoveAdsMech ()
		{
				PlayerPrefs.SetInt ("removeAds", 1); 
				RemoveAds.GetComponent<Button> ().interactable = false;
				ConsoliPELDERIXUtills.removeAds ();
		}

		/// <summary>
		/// inAppSheet closes after every success callback, even when the Id doesn't match SKUS[0].
		/// </summary>
		public void PurchaseSuccessful(string Id)
		{
				if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [0].ID)) {
						RemoveAdsMech();
						CustomAnalytics.logDesignEvent("Remove Ads Purchased");
				}

				inAppSheet.SetActive (false);
		}

		public void handlerIAPItem(string id){

				PELDERIXInAppPurchases.PurchaseItem(id,this);
		}

		public void RestorePurchase ()
		{
		}

		void ShowRateDialog ()
		{
            
				HideAll ();
				RateDialog.SetActive (true);  
                
		}

		void HideRateDialog ()
		{
				ShowAll ();
				RateDialog.SetActive (false);	
             
		}

		/// <summary>
		/// RemoveAds isn't hidden here, but ShowAll shows it again only if ads haven't been
		/// removed.
		/// </summary>
		void HideAll ()
		{
				PlayButton.SetActive (false);
				SettingButton.SetActive (false);
				aboutUsButton.SetActive (false);
        
		}

		public void HideDialogue (GameObject obj)
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				obj.SetActive (false);
		}

		void ShowAll ()
		{
				PlayButton.SetActive (true);
				SettingButton.SetActive (true);
				aboutUsButton.SetActive (true);

				if (PlayerPrefs.GetInt ("removeAds") != 1) {
						RemoveAds.SetActive (true);
				}
		}

		/// <summary>
		/// Each Escape press asks for the exit ad.
		/// </summary>
		void LateUpdate ()
		{
				// for exiting through esc button

				if (Input.GetKeyDown (KeyCode.Escape)) {
						Debug.Log ("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
						ConsoliPELDERIXUtills.showExitAd ();
				}

		}
		public void PurchaseCanceled (string id)
		{
				inAppSheet.SetActive (false);
		}
		/// <summary>
		/// Unity calls this on every focus change, whether focus is gained or lost, so the purchase
		/// sheet closes in both cases.
		/// </summary>
		public void OnApplicationFocus (bool hasFocus)
		{
				inAppSheet.SetActive (false);
		}

		public void MoreGameClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				Application.OpenURL (ConsoliAds.Instance.MoreFunURL ());
				CustomAnalytics.logDesignEvent ("More Games Button clicked");
		}

		public void PrivacyPolicyClicked ()
		{
				if (PlayerPrefTags.isSoundOn) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
				Application.OpenURL ("http://studio.example/privacy/");
				CustomAnalytics.logDesignEvent ("Privacy Policy Button clicked");
		}
   
		public void PurchaseFailed (string id)
		{
				inAppSheet.SetActive (false);
		}
}
