/*
 * Handlers for HUD buttons. The two fire handlers make the ShipController on each object tagged
 * PlayerTank fire, then lock their own button until Update has counted the reload time. The other
 * handlers send a pause message, load the Santa Escape level again or change the camera zoom.
 */
using System;
using UnityEngine;

public class tempEvent : MonoBehaviour {
	//Button 4: changes camera 
	//Button 2: fires missiles
	[SerializeField]UISprite reloadBar;
    /// <summary>
    /// It starts with an empty delegate, so raising it with no subscribers does not throw.
    /// </summary>
    public static event Action OnGuidedFire = delegate{};
	
	public float rateOfFire = 3f; //time between rockets in seconds (base roc)
	private float reloadTime = 3f;
	private float reloadTimeGuided = 10f;
	
    private bool canFire = true;
	private bool canFireGuided = true;
	
	void OnClick () {
		GameObject.Find ("HUDCamera").SendMessage ("OnPausePressed");
	}
	
	public void fireButton () {
		if (canFire) {
			canFire = false;
			// Both timers start from zero here, and the fill amount of 0 shows an empty bar that
			// Update refills.
			reloadTime = 0f;
			reloadBar.fillAmount = 0f;
			GameObject[] playerTanks;
			playerTanks = GameObject.FindGameObjectsWithTag ("PlayerTank");
			foreach (GameObject TankObject in playerTanks) {
				ShipController targetScript = TankObject.GetComponent<ShipController> ();	
				targetScript.fireRocket ();
			}
		}
	}
	
	public void fireGuidedButton () {
		if (canFireGuided) {
			canFireGuided = false;
			reloadTimeGuided = 0f;
			reloadBar.fillAmount = 0f;
			GameObject[] playerTanks;
			playerTanks = GameObject.FindGameObjectsWithTag ("PlayerTank");
			foreach (GameObject TankObject in playerTanks) {
				ShipController targetScript = TankObject.GetComponent<ShipController> ();	
				targetScript.fireGuidedRocket ();
			}



            // Raised once per press, after every tank has fired.
            OnGuidedFire();
		}
	}

	void Update () { 
		// Reload: rockets again rateOfFire seconds after a shot, guided rockets after 10 s.
		if (!canFire) {
			reloadTime += Time.deltaTime;
			reloadBar.fillAmount = Mathf.Min(1f, reloadTime / rateOfFire);
			canFire = reloadTime >= rateOfFire;
		}
		if (!canFireGuided) {
			reloadTimeGuided += Time.deltaTime;
			canFireGuided = reloadTimeGuided >= 10f;
		}
	}

	public void reset () {
		Application.LoadLevel ("Santa Escape");
	}

	public void zoom () {
		GameObject.FindGameObjectWithTag ("cameraholder").GetComponent<CameraEffects> ().changeZoom ();
	}
}
