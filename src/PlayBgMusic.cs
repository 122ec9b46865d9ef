using UnityEngine;

public class PlayBgMusic : MonoBehaviour {

    public AudioSource bgMusic;

    // Use this for initialization
    void Start () {
	    // Shared flag ensures only the first loaded instance starts playback.
	    if(!Constants.isBGPlay) {
			Constants.isBGPlay = true;
			bgMusic.Play ();
		}
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
