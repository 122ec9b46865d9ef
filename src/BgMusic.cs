/*
 * Counts every instance in a static tally; only the first to start plays its AudioSource and
 * survives scene loads.
 */
using UnityEngine;

public class BgMusic : MonoBehaviour {

	private bool mute;
	private static int objectCounts = 0;

	// Use this for initialization
	void Start ()
	{
		objectCounts++;
		
		if(objectCounts == 1){
			mute = false;
			
			if (mute == false)
			{
				this.audio.Play();
			}
			else{
				this.audio.Stop();
			}
			
			DontDestroyOnLoad(this.gameObject);
		}
	}

}
