using UnityEngine;

public class AlcatrazSoundManager : MonoBehaviour {

    // Use this for initialization
	void Start () {

        // Pauses rather than stops the music, and does nothing when no object has the tag.
        GameObject bgmusic = GameObject.FindGameObjectWithTag("BackGroundMusic");

        if (bgmusic)
        {

            AudioSource aS = bgmusic.GetComponent<AudioSource>();

            aS.Pause();
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
