/*
 * Sets the "start" bool on Animators of menu objects, and one method plays a scroll sound. Every
 * method except rightleftbuttonanim finds its object by name or type and throws if the object is
 * missing, because GameObject.Find returns null for absent or inactive objects. PlayAnim reaches
 * the play button through the MainMenuScript found in the scene.
 */
using UnityEngine;

public class NextAnim : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void PlayAnim ()
	{
		FindObjectOfType<MainMenuScript> ().PlayButton.GetComponent<Animator> ().SetBool ("start", true);

	}

	public void CarSelectionAnim ()
	{
		GameObject.Find ("carselection").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void RateAnim ()
	{
		GameObject.Find ("rate").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void MoreAnim ()
	{

	}

	public void LogoAnim ()
	{
		GameObject.Find ("RateLogo").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void LikeButtonAnim ()
	{
		GameObject.Find ("RateButton").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void NotNowButtonAnim ()
	{
		GameObject.Find ("NotnowButton").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void FeedbackButtonAnim ()
	{
		GameObject.Find ("FeedBackButton").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void LevelSelectionSelectButton ()
	{
		GameObject.Find ("Selectbutton").GetComponent<Animator> ().SetBool ("start", true);
	}

	/// <summary>
	/// Only this method checks for null, so either arrow button can be absent and the other still
	/// animates.
	/// </summary>
	public void rightleftbuttonanim ()
	{

		GameObject LeftButton = GameObject.Find ("Left");
		GameObject RightButton = GameObject.Find ("Right");
		if (LeftButton != null) {
		
			LeftButton.GetComponent<Animator> ().SetBool ("start", true);
		}
		if (RightButton != null) {
		
			RightButton.GetComponent<Animator> ().SetBool ("start", true);
		}

	}

	public void LevelBackBtnanim ()
	{
		GameObject.Find ("backButton").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void PlayScrollSound ()
	{
	
			GameObject.Find ("ScrollSound").GetComponent<AudioSource> ().Play ();
	}
}
