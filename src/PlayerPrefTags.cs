/// <summary>
/// The settings that the scenes share while the game runs. MainMenuScript sets the sound and music
/// flags from the saved prefs, which default to on; GameplayScript sets isNightScene.
/// </summary>
public static class PlayerPrefTags
{
	public static bool isMusicOn = true;
	public static bool isSoundOn = true;
	public static bool isNightScene;
}
