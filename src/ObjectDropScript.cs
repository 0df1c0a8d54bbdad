using UnityEngine;

/// <summary>
/// Fails the level (GameOver) when a collider tagged hurdle enters this trigger.
/// </summary>
public class ObjectDropScript : MonoBehaviour 
{
	public GameObject objectDrop;
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
			if (other.GetComponent<Collider>().tag.Equals("hurdle"))
			{
					print("in the tag of hurdle ");
					// This check makes GameOver run once even if several hurdles enter.
					if (!FindObjectOfType<GameplayScript>().isGameComplete)
					{

							LevelFailed();
							objectDrop.GetComponent<AudioSource>().Play();
					}
			}
	}

	void LevelFailed()
	{
			FindObjectOfType<GameplayScript>().isGameComplete = true;
			FindObjectOfType<GameplayScript>().GameOver();
			print("game over is here ");
			// Destroying the trigger stops any further calls.
			Destroy(gameObject);
	}
}
