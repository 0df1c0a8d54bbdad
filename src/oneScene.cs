using UnityEngine;

/// <summary>
/// Leaves the level selection for the bus selection scene through the loading screen.
/// </summary>
public class oneScene : MonoBehaviour
{
	public GameObject loading;

	public void BusSelectionScene ()
	{
		// The loading object reads NextScene, as when GameplayScript goes home.
		PlayerPrefs.SetString ("NextScene", "TaxiSelection");
		loading.SetActive (true);
	}
}
