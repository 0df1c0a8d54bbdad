using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>A new install's state, scenes built by the example's builders, frames of 1/50 s and the log.</summary>
static class Play
{
	static StringWriter log = new StringWriter ();

	public static void Reset ()
	{
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		PlayerPrefTags.isMusicOn = PlayerPrefTags.isSoundOn = true;
		MainMenuScript.MMadbool = false;
		ConsoliPELDERIXUtills.adsRemoved = false;
		PELDERIXInAppPurchases.paid = false;
		log = new StringWriter ();
		Console.SetOut (log);
	}

	/// <summary>Loads the scene and runs its first frame.</summary>
	public static void Load (string scene)
	{
		Application.LoadLevel (scene);
		Wait (Program.Step);
	}

	public static void Wait (float seconds)
	{
		for (int i = (int)Math.Round (seconds / Program.Step); i > 0; i--) {
			Engine.Frame (Program.Step);
		}
	}

	public static T Get<T> () where T : Component => Engine.components.OfType<T> ().First ();
	public static bool Active (string name) => Engine.Find (name).activeSelf;
	public static string Log => log.ToString ();
	public static int Count (string text) => Log.Split (text).Length - 1;
}
