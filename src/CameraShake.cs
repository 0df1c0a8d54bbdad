using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera it sits on: small random offsets of its local position for a moment, then
/// the position it had.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float duration = 0.5f;
	public float amount = 0.2f;

	public void Shake ()
	{
		StartCoroutine (Shaking ());
	}

	IEnumerator Shaking ()
	{
		Vector3 original = transform.localPosition;
		for (float t = 0; t < duration; t += Time.deltaTime) {
			transform.localPosition = original + new Vector3 (Random.Range (-amount, amount), Random.Range (-amount, amount), 0);
			yield return null;
		}
		transform.localPosition = original;
	}
}
