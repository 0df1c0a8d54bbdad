using UnityEngine;

/// <summary>
/// Silences the vehicle: every AudioSource on this object and its children.
/// </summary>
public class AllEngineSounds : MonoBehaviour
{
	public void DisableAllSounds ()
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource> ()) {
			source.Stop ();
		}
	}
}
