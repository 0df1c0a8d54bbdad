/*
 * Turns a trigger into a one-time paid gas station. When the bus enters with at least 100 XP, a
 * coroutine waits, freezes the bus, switches to an animation camera and grows a station bar
 * through OnTriggerStay. It then fills the bus tank through GameplayScript.gsh, adds 50 seconds,
 * charges 100 XP and disables the station. With less than 100 XP it only shows a notice for 4
 * seconds, and each later entry shows it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GasFillingHandler : MonoBehaviour {

    public Image gasfilling;
    public GameObject gasBar;
    public GameObject animCamera;
    public GameObject BusCamera;
    public GameObject bus;




    public Text xpText;
    public int xp;
    public GameObject NotEnoughCash;
    /// <summary>
    /// True only during the 5-second fill, which lets OnTriggerStay grow the station bar at 0.3 per
    /// second, about 3.3 seconds from empty to full.
    /// </summary>
    bool once;
    // Set when a paid refuel begins, so entering again before the collider is disabled starts no
    // second one.
    bool filling;
	// Use this for initialization
	void Start () {
        // xp is read once here; GasFilling checks this copy and re-reads the saved value just
        // before charging.
        xp = PlayerPrefs.GetInt("XP", 0);
        xpText.text = xp.ToString();
        gasfilling.fillAmount = 0;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Bus") && !filling)
        {
            StartCoroutine(GasFilling());
   
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            if (gasfilling.fillAmount < 1 && once && xp >= 100)
            {
                gasfilling.fillAmount += 0.3f * Time.deltaTime;
            }
        }

    }
    IEnumerator GasFilling()
    {
        if (xp >= 100)
        {  
            filling = true;
            yield return new WaitForSeconds(2f);
            
            once = true;
            gasBar.SetActive(true);
            bus.GetComponent<Rigidbody>().isKinematic = true;
            animCamera.SetActive(true);
            BusCamera.SetActive(false);
            yield return new WaitForSeconds(5f);
            gasfilling.fillAmount =0;
            GameplayScript.gsh.GasFiller.fillAmount = 1;
            GameplayScript.gsh.totalTime += 50;
            animCamera.SetActive(false);
            bus.GetComponent<Rigidbody>().isKinematic = false;
            // Disabling the collider and renderer makes the station single-use.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            this.gameObject.GetComponent<MeshRenderer>().enabled = false;
            BusCamera.SetActive(true);
            yield return new WaitForSeconds(1f);
            
            once = false;

            xp = PlayerPrefs.GetInt("XP", 0);
            xp -= 100;
            xpText.text = xp.ToString();
            PlayerPrefs.SetInt("XP", xp);
            gasBar.SetActive(false); 
        }
        else
        {
            StartCoroutine(NotEnoughCashDialgue());
        }
    }
    IEnumerator NotEnoughCashDialgue()
    {   
            NotEnoughCash.SetActive(true);
            yield return new WaitForSeconds(4f);
           NotEnoughCash.SetActive(false); 
    }
}
