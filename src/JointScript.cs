/*
 * Attaches the trailer when this trigger first meets a collider tagged Joint. The front and back
 * parts are hidden and replaced by FinalTruck, the objective text changes, the object named
 * Chekpoint is destroyed and the gear is toggled through GameplayScript. GoOn later marks the
 * checkpoint and sends messages telling the camera and MAIN to change targets.
 */
using System;
using EVP;
using UnityEngine;

public class JointScript : MonoBehaviour {

    private bool isJoint;
    public GameObject Front;
    public GameObject Back;
    public GameObject cameraView;
    public GameObject FrontPos;
    public GameObject FinalTruck;
    public GameObject ParkingPosition;

    // Use this for initialization
    void Start () {
        isJoint = false;
        cameraView.SetActive(false); 
	}
	
	void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Joint") && !isJoint)
        {
            JointFixing();

        }

    }
    void JointFixing()
    {
        isJoint = true;
        // SendMessage calls ResetVals on MAIN by name; GameObject.Find needs both MAIN and
        // Chekpoint to exist in the scene.
        GameObject.Find("MAIN").SendMessage("ResetVals");
        Front.GetComponent<Rigidbody>().isKinematic = true;

        Front.transform.position = FrontPos.transform.position;
        Front.transform.rotation = FrontPos.transform.rotation;
        
        Front.SetActive(false);
        Back.SetActive(false);
        
        FinalTruck.SetActive(true);
        FindObjectOfType<GameplayScript>().ShowObjectiveDialog();
        FindObjectOfType<GameplayScript>().objectiveText.text = "Transport the millitary supplies to the destination";
        FindObjectOfType <GameplayScript>().isTrailerAttached = true;

		Destroy (GameObject.Find("Chekpoint").gameObject);
        FindObjectOfType<GameplayScript>().GearButtonClicked();

    }

	public void GoOn()
	{
		PlayerPrefs.SetInt ("CheckPointStatus", 1);
		print("changing target  go on ");
        GameObject.Find("Main Camera").SendMessage("ChangeTarget");
        GameObject.Find("MAIN").SendMessage("ChangeFinalTruck");
        cameraView.SetActive(true);
        ParkingPosition.SetActive(true);
    }
}
