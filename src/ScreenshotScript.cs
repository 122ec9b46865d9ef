using UnityEngine;

/// <summary>
/// Saves a numbered screenshot, screenshot0.png, screenshot1.png and so on, each time space is
/// pressed.
/// </summary>
public class ScreenshotScript : MonoBehaviour {
	private int count = 0;
	void  Start (){
	}
	
	void  Update (){
		if (Input.GetKeyDown ("space")){
			Application.CaptureScreenshot("screenshot" + count++ + ".png");
		}
	}
}
