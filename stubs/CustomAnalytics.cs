// Stand-in for the analytics service (CustomAnalytics): each event goes to the log.
using UnityEngine;

public static class CustomAnalytics
{
	public static void logDesignEvent (string name) => Debug.Log ("Analytics: " + name);
	public static void logLevelStarted (string name, string value) => Debug.Log ("Analytics: started " + name + " " + value);
	public static void logLevelFailed (string name, string value) => Debug.Log ("Analytics: failed " + name + " " + value);
	public static void logLevelCompleted (string name, string value) => Debug.Log ("Analytics: completed " + name + " " + value);
}
