using UnityEngine;

/// <summary>
/// This behaviour is empty, so attaching it adds no logic to its object.
/// </summary>
public class LockPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
