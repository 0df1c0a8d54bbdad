/*
 * Runs the level selection screen. On start it plays looping music if music is on, logs an
 * analytics event, and hides one lock for each unlocked level read from PlayerPrefs. Picking a
 * level saves its number as CurrentLevel and hands off to changeScene. Buying the SKUS[2] item
 * goes through PurchaseSuccessful into LevelUnlocking, which unlocks 25 levels and saves that
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
		public GameObject[] Locks;
		public GameObject buttonClickSound;


		public GameObject MM;
		public GameObject loading;
		public oneScene changeScene;
	
		private int currentLevel;
		private int totalLevelsUnlocked;
		private int selectedlevel;
		public GameObject unlockbutton;
		public GameObject Button_unlockelevels;
	void Start ()
	{		
			if (PlayerPrefTags.isMusicOn) {
				MM.GetComponent<AudioSource> ().Play ();
				MM.GetComponent<AudioSource> ().loop = true;
			}
			CustomAnalytics.logDesignEvent ("Level Selection");
			RemoveLevelLocked ();		
	}

    /// <summary>
    /// Locks is zero-based, so level 1's lock is Locks[0]. With TotalLevelsUnlocked = 3 the loop
    /// hides Locks[0] through Locks[2], so Locks must hold at least that many entries.
    /// </summary>
    public void RemoveLevelLocked ()
	{
		currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		totalLevelsUnlocked = PlayerPrefs.GetInt ("TotalLevelsUnlocked", 1);
		selectedlevel = totalLevelsUnlocked - 1;
		for (int i = 0; i<totalLevelsUnlocked; i++) {
			Locks [i].SetActive (false);
		}
	}

	public void BackButtonClicked ()
	{ 
			if (PlayerPrefTags.isSoundOn) {
				buttonClickSound.GetComponent<AudioSource> ().Play ();
			}
			PlayerPrefs.SetString ("NextScene", "MainMenu");
			Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// selectedlevel takes the raw button value here, while RemoveLevelLocked sets it to the last
	/// unlocked index.
	/// </summary>
	public void LevelButtonClicked (int levelno)
	{
		ConsoliPELDERIXUtills.showAd (5);

			if (PlayerPrefTags.isSoundOn) {
				buttonClickSound.GetComponent<AudioSource> ().Play ();
			}
			selectedlevel = levelno;
			Debug.Log ("Level no: " + selectedlevel);
			PlayerPrefs.SetInt ("CurrentLevel", selectedlevel);
			changeScene.BusSelectionScene ();	

	}

    
    public void PurchaseSuccessful(string Id)
    {       

        if (Id.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
        {            
            LevelUnlocking();
			CustomAnalytics.logDesignEvent("Unlocked All Levels");
        }
        
    }

    /// <summary>
    /// Locks must have at least 25 entries or the loop throws. The unlock button is hidden and
    /// Button_unlockelevels is disabled, so the purchase can't be started again from this screen.
    /// </summary>
    public void LevelUnlocking()
    {        
        totalLevelsUnlocked = 25;       
        for (int i = 0; i < totalLevelsUnlocked; i++)
        {
            Locks[i].SetActive(false);          
        }       
        PlayerPrefs.SetInt("TotalLevelsUnlocked", totalLevelsUnlocked);
        unlockbutton.SetActive(false);
        Button_unlockelevels.GetComponent<Button>().interactable= false;       
    }

    public void unlockAllLevels()
    {
		if (PlayerPrefTags.isSoundOn) {
				buttonClickSound.GetComponent<AudioSource> ().Play ();
		}

        handlerIAPItem(PELDERIXInAppPurchases.instance.SKUS[2].ID);
    }
    public void handlerIAPItem(string id)
    {

        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }
    public void PurchaseFailed(string id)
    {

    }
}
