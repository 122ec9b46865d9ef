/*
 * At start, if the selected level reaches the set minimum, enables the gun and its firing script
 * on the player object and hides the attack button and knife.
 */
using UnityEngine;

public class GunEnable : MonoBehaviour {
	public int MinimumGunLevel;
	public GunFire GunModule;



	// Use this for initialization
	void Start () {
	
		// Equal counts as reaching it: with MinimumGunLevel 3, level 3 already gets the gun.
		if (Constants.Selected_Level >= MinimumGunLevel) {
			
			GunModule.enabled = true;

			GunModule.gameObject.GetComponent<PlayerFiring>().enabled = true;
		

			GunModule.gameObject.GetComponent<StickManEscape> ().AttackButton.SetActive (false);

			GunModule.gameObject.GetComponent<StickManEscape> ().AttackButton.SetActive (false);
			GunModule.gameObject.GetComponent<StickManEscape> ().knife.SetActive (false);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
