using UnityEngine;

/// <summary>
/// Passenger drop-off. startRunning is cleared when gameplay restarts or goes home.
/// </summary>
public class DropPassenger : MonoBehaviour
{
	public static bool startRunning;
}
