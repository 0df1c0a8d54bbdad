/*
 * Starts a one-time landslide when a collider tagged Car enters: it vibrates the device, shows the
 * warning, shakes the camera and makes the rock bodies non-kinematic so physics moves them, then
 * destroys itself so it cannot fire again.
 */
using EVP;
using UnityEngine;

public class LandSliding : MonoBehaviour {


    public GameObject RockParnet;
	public GameObject Warning;
    
	void Start () {
		

	}
	

	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().tag.Equals("Car"))
		{

			StartLandSliding();
		}
	}

	void StartLandSliding()
	{
		Handheld.Vibrate();
		Warning.SetActive (true);
		FindObjectOfType<CameraShake>().Shake();
		Rigidbody[] RockBody;
        RockBody = RockParnet.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rock in RockBody)
		{
			rock.isKinematic = false;
		}
		Destroy(this.gameObject);
	}

}
