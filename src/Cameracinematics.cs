/*
 * Seven seconds after start it fires the Animator's CineStart trigger; loadGamePlayScene starts
 * loading LoadingScene asynchronously and marks the cinematic as played.
 */
using UnityEngine;
using System.Collections;

public class Cameracinematics : MonoBehaviour {
	
	public Transform[] CameraPos;
	public float speed = 1.0F;
	public bool FirstPoint;
	public bool SecondPoint;

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(7f);	
		gameObject.GetComponent<Animator>().SetTrigger("CineStart");
	}

	public void loadGamePlayScene()
	{
		Application.LoadLevelAsync("LoadingScene");
		PreferenceManager.SetCineMaticHasPlayed();
	}
}
