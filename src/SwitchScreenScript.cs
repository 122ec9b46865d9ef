/*
 * Loading screen that marks the current scene as loading and starts loading the scene named by
 * Target asynchronously. It restarts the menu music if needed and cycles a dotted Loading label
 * once a second.
 */
using UnityEngine;
using System.Collections;

public class SwitchScreenScript : MonoBehaviour {
    public TextMesh loading;
	 //just a quick helper
	 public static string Target = "Santa Escape";
	
	void Start (){
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevelAsync (Target);
        // Going to the menu replays the background music found by tag if it is not already
        // playing.
        if (Target=="Menu")
        {
            GameObject backgroundMusic = GameObject.FindGameObjectWithTag("BackGroundMusic");
            AudioSource sound = backgroundMusic.GetComponent<AudioSource>();
            if(!sound.isPlaying)
            {
                sound.Play();
            }
        }
        StartCoroutine(LoadingAnim());
	}
   
	IEnumerator LoadingAnim()
	{
        // Has no exit, so it runs until the coroutine is stopped or this object is destroyed.
        while (true)
        {
            loading.text = "Loading.";
            yield return new WaitForSeconds(1.0f);
            loading.text = "Loading..";
            yield return new WaitForSeconds(1.0f);
            loading.text = "Loading...";
            yield return new WaitForSeconds(1.0f);
            
        }
	}
}
