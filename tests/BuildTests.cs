/*
 * Checks that the level selection script, given three unlocked levels, hides exactly the first
 * three of 25 locks and starts its music source within one frame.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class BuildTests
{
	[Fact]
	public void LevelSelectionHidesTheLocksOfUnlockedLevelsOnly ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("TotalLevelsUnlocked", 3);
		GameObject screen = new GameObject ("LevelSelection");
		// The object stays inactive until the locks and audio fields are set, so the script wakes
		// only with them in place.
		screen.SetActive (false);
		LevelSelectionScript script = screen.AddComponent<LevelSelectionScript> ();
		script.Locks = new GameObject[25];
		for (int i = 0; i < 25; i++) {
			script.Locks [i] = new GameObject ("Lock" + i);
		}
		script.MM = new GameObject ("MM");
		script.MM.AddComponent<AudioSource> ();
		script.buttonClickSound = script.MM;
		screen.SetActive (true);
		Engine.Frame (Program.Step);
		for (int i = 0; i < 25; i++) {
			Assert.Equal (i >= 3, script.Locks [i].activeSelf);
		}
		Assert.True (script.MM.GetComponent<AudioSource> ().isPlaying);
	}
}
