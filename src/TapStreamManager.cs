/*
 * Persists across scene loads and, on start, creates the Tapstream tracker with a default config
 * except in Amazon builds.
 */
using UnityEngine;

public class TapStreamManager : MonoBehaviour {

	
	void Awake()
	{
		DontDestroyOnLoad (this);
	}
	
	void Start(){
		if (!Constants.isAmazonBuild) {
			Tapstream.Config config = new Tapstream.Config();
			
			Tapstream.Create ("YOUR_TAPSTREAM_ACCOUNT", "YOUR_TAPSTREAM_SDK_SECRET", config);
		}
	
	}
}
