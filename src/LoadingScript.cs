/*
 * Shows the loading screen: it starts an asynchronous load of the scene named in the NextScene
 * PlayerPrefs key and draws a progress bar with immediate-mode GUI while the load runs. Utils
 * converts the bar's position and size once in Start, before the load begins.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour 
{
	private int blockNum;
	public Texture2D emptyProgressBar; 
	public Texture2D fullProgressBar; 

	public float x = 0;
	public float y = 0;
	public float width;
	public float height;


	private float val = 0.1f;
	AsyncOperation async;
	
	void Start () 
	{			
		//+++ Resolution Manager +++ **
		x = Utils.getX (x);
		y = Utils.getY (y);
		width = Utils.getX (width);
		height = Utils.getY (height);
		SyncLoadLevel (PlayerPrefs.GetString ("NextScene"));
	}
	
	void OnGUI(){

		if (async != null ) {
			
			GUI.DrawTexture(
				new Rect(x-width/2, y-height/2, width, height), 
				emptyProgressBar);
			
			// The group clips its contents to width * progress. With a width of 400 and progress
			// at 0.5, only the left 200 pixels of the full texture show over the empty bar.
			GUI.BeginGroup(new Rect(x-width/2, y-height/2, width * async.progress, height));
			GUI.DrawTexture(
				new Rect(0, 0, width, height), 
				fullProgressBar   
				);
			GUI.EndGroup();
		}
	}

	public void SyncLoadLevel(string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		Load();
	}
	IEnumerator Load()
	{
		yield return async;
	}
	
	IEnumerator replaceScene()
	{
		yield return new WaitForSeconds(1.5f);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");
	}

	IEnumerator animateLoadingBlocks()
	{
		float time = 1f;
		Transform   block = transform.GetChild(blockNum);
		Hashtable  ht = new Hashtable ();
		ht.Add("x", 1.4);
		ht.Add("y", 1.4);
		ht.Add("time",time);

		if(blockNum == 2)
		{
			blockNum = 0;
		}
		else
		{
			blockNum++;
		}
		yield return new WaitForSeconds(time/2);

		StartCoroutine("animateLoadingBlocks");
	}
}
