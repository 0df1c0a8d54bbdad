using UnityEngine;

/// <summary>
/// Resolution manager: a value given in percent of the screen becomes pixels.
/// </summary>
public static class Utils
{
	public static float getX (float percent)
	{
		return percent * Screen.width / 100f;
	}

	public static float getY (float percent)
	{
		return percent * Screen.height / 100f;
	}
}
