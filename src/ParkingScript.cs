/*
 * Fills a radial image while a Bus-tagged collider stays inside this trigger and the CarSpeed
 * preference is below 1. If it is tagged Destination, a full bar completes the level and destroys
 * this object. The fill resets to 0 as soon as any of those conditions fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingScript : MonoBehaviour 
{
	private bool startFilling;
	public bool isParked; 
	public Image parkingfill;
	void Start () 
	{
		isParked = false;
	    startFilling = false;
	}
	
	void Update () 
	{
		if (startFilling && !isParked && PlayerPrefs.GetFloat("CarSpeed") < 1.0f)
		{
			if (parkingfill.fillAmount < 1)
			{
				// At 0.3 per second, an empty bar fills in about 3.3 seconds of steady, slow
				// parking.
				parkingfill.fillAmount += 0.3f*Time.deltaTime;
			}
			else
			{
				if (gameObject.tag.Equals("Destination") && !FindObjectOfType<GameplayScript>().isGameComplete)
				{

					LevelComplete();
				}
				if (gameObject.tag.Equals("point"))
				{

					print("working");
				}

			}
		}
		else
		{
			parkingfill.fillAmount = 0;
		}
	}

	void OnTriggerEnter(Collider other)
	{
			if (other.GetComponent<Collider>().tag.Equals("Bus"))
			{
					startFilling = true;
			}
	}

	void OnTriggerExit(Collider other)
	{
			if (other.GetComponent<Collider>().tag.Equals("Bus"))
			{
					startFilling = false;
			}
	}
	void LevelComplete()
	{
			FindObjectOfType<GameplayScript>().GameComplete();
			Destroy(gameObject);
	}
}
