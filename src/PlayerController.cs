/*
 * Picks the player's ship from PlayerShips and applies stored upgrades before the level starts.
 * The index is the promo weapon's id minus one during a promo retry, or else the saved gun
 * selection minus one. Awake sets health, the HUD's rate of fire and extra forward torque from
 * PreferenceManager. Start activates only that ship, points the follow camera and the control
 * switcher at it, and resets the per-level damage counters.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public ShipController[] PlayerShips;
	public GameObject ShipCamera;
	public TmpJoyControl controlSwitcher;
	ShipController ship;

	void Awake()
	{
		int selectedPlayer = 0;
		if(Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null)
		{
			selectedPlayer = (int)Constants.discountedWeaponInfo.id-1; // as ids start from 1
		}
		else
		{
			selectedPlayer = PreferenceManager.getSelectedGun() -1;
		}
		ship = PlayerShips[selectedPlayer];
		ship.gameObject.SetActive (true);

		//Initial physics settings and stabilities based on tanks Purchased

		print ("Armor: " + PreferenceManager.getAirGunStability(selectedPlayer));
		ship.GetComponent<HealthController> ().health = PreferenceManager.getAirGunStability (selectedPlayer);

		
		print ("Fire Speed: " + PreferenceManager.getAirGunZoom(selectedPlayer));
		GameObject.Find ("HUDCamera").GetComponent<tempEvent> ().rateOfFire =  PreferenceManager.getAirGunZoom(selectedPlayer);
		
		
		print ("Damage: " + PreferenceManager.getAirGunDamage(selectedPlayer));
		
		print ("Movment: " + PreferenceManager.getAirGunCapacity(selectedPlayer));
		// Torque is added to rather than replaced, so the inspector value acts as a base.
		ship.GetComponent<ShipController> ().forwardTorque += PreferenceManager.getAirGunCapacity (selectedPlayer);

	}
	// Use this for initialization
	void Start () 
	{
		LoadPlayerShip ();
		Constants.PlayerWasHeavilyDamaged = false;
		Constants.EnemiesThatTookMoreThanTwoHits = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void LoadPlayerShip()
	{
		int selectedPlayer = 0;
		if(Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null)
		{
			selectedPlayer = (int)Constants.discountedWeaponInfo.id-1; // as ids start from 1
		}
		else
		{
			selectedPlayer = PreferenceManager.getSelectedGun() -1;
		}
		// Every other ship is deactivated, so only the chosen one runs.
		for(int i=0;i<PlayerShips.Length; i++)
		{
			if(i == selectedPlayer)
			{
				PlayerShips[i].gameObject.SetActive(true);
				ShipCamera.GetComponent<SmoothFollow>().target = PlayerShips[i].toFollow.transform;
				controlSwitcher.tank = PlayerShips[i].gameObject;
				controlSwitcher.setControl(3); // Force control to trigger
			}
			else
				PlayerShips[i].gameObject.SetActive(false);
		}
	}
}
