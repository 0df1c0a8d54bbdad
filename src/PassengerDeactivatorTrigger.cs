using UnityEngine;

/// <summary>
/// Trigger zone. Nothing happens when a collider enters, whatever its tag.
/// </summary>
public class PassengerDeactivatorTrigger : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "ArmyPerson")
		{
		}
	}
}
