/*
 * Feeds Program.Run a typed command script; show prints the countdown text, and the scene line
 * after quit leaves the level selection in place.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests
{
	public HostTests ()
	{
		Play.Reset ();
	}

	[Fact]
	public void TypedCommandsCountDownTheTimeAndPlayReachesLevelSelection ()
	{
		Program.Run ("Gameplay", new StringReader ("call GameplayScript.okButtonClicked\nwait 3\nshow TimeText\nscene MainMenu\ncall MainMenuScript.PlayButtonClicked\nquit\nscene Gameplay\n"));
		Assert.Contains ("TimeText: active, at (0, 0, 0), text \"1 : 56\"", Play.Log);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}
}
