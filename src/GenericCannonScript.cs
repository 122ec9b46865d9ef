/*
 * Enemy gun that damages the player on a timer, started by GenericMovementScript when an approach
 * ends. Helicopters fire through hcFire and planes through planeFire. Each machine-gun pass shows
 * the muzzle flash, plays the sound and calls setDamage, then waits fireRate seconds. Helicopter
 * machine-gun fire lasts while the player is alive, and plane machine-gun fire lasts until
 * planeMgShots reaches zero. stopFire stops the loops that belong to EnemyType.
 */
using UnityEngine;
using System.Collections;

public class GenericCannonScript : MonoBehaviour {

	public enum PlaneType
	{
		Helicopter,
		JetPlane
	}

	public enum GunType{
		MachineGun,
		Rocket
	}

	public PlaneType EnemyType;
	public GunType Gun;
	public Transform fireTransform;
	public GameObject Muzzle;
	[Range(1,20)]
	public int damage;
	[Range(0.1f,2f)]
	public float fireRate;
	public int planeMgShots;
	public AudioSource fireSound;
	PlayerScript player;
	int gunId;
	
	Vector3 MuzzleScale;
	int startShots;

	void Awake () {
		player = Methods.getPlayer ().GetComponent<PlayerScript> ();
		// Keeps the authored muzzle scale, so each flash can restart from it after the tween
		// shrinks the muzzle to zero.
		MuzzleScale = Muzzle.transform.localScale;
	}

	public void resetCannon(){
		planeMgShots = startShots;
	}
	
	void OnEnable(){
		// Saved on each enable, so resetCannon can restore the shots that planeMgRoutine used up.
		startShots = planeMgShots;
		GenericMovementScript.OnStartFiring+=HandleOnStartFiring;
	}
	
	void OnDisable(){
		GenericMovementScript.OnStartFiring-=HandleOnStartFiring;
	}

	void HandleOnStartFiring (GenericMovementScript.MovementType movementType)
	{

	}

	void animateMuzzle(){
		Muzzle.SetActive (true);
		Muzzle.transform.localScale = MuzzleScale;
		// Each flash shrinks away in 0.1 seconds and then hides the muzzle.
		LeanTween.scale (Muzzle, Vector3.zero, 0.1f).setOnComplete (onMuzzleComplete);
	}

	void onMuzzleComplete(){
		Muzzle.SetActive (false);
	}

	IEnumerator hcMgRoutine(){
		while (!player.isPlayerDead()) {
			animateMuzzle ();
			Methods.playSound(fireSound);
			player.setDamage(damage);
			yield return new WaitForSeconds(fireRate);

		}
	}

	IEnumerator hcRocketRoutine(){
		while (!player.isPlayerDead()) {
			yield return new WaitForSeconds(fireRate);

		}
	}

	void planeRocketRoutine(){

	}

	IEnumerator planeMgRoutine(){

		// With planeMgShots at 3, the loop fires three times and then ends.
		while (planeMgShots!=0) {
			planeMgShots--;
			animateMuzzle ();
			Methods.playSound(fireSound);
			player.setDamage(damage);
			yield return new WaitForSeconds(fireRate);
		}

	}

	public void hcFire(){
		switch (Gun) {
		case GunType.MachineGun:
			// Coroutines are started by name, because StopCoroutine with a string in stopFire only
			// stops coroutines started that way.
			StartCoroutine("hcMgRoutine");
			break;
		case GunType.Rocket:
			StartCoroutine("hcRocketRoutine");
			break;
		}
	}

	public void planeFire(GenericMovementScript.MovementType mType){
		// A circling plane uses the helicopter loop, which runs until the player dies or stopFire
		// is called, not for a fixed number of shots.
		if (mType == GenericMovementScript.MovementType.PlaneRotate) {
			StartCoroutine("hcMgRoutine");
			return;
		}
		switch (Gun) {
		case GunType.MachineGun:
			StartCoroutine("planeMgRoutine");
			break;
		case GunType.Rocket:
			planeRocketRoutine();
			break;
		}
	}

	public void stopFire(){
		if (EnemyType == PlaneType.Helicopter) {
			StopCoroutine("hcMgRoutine");
			StopCoroutine("hcRocketRoutine");
		} else {
			StopCoroutine("planeMgRoutine");
			// Planes also stop hcMgRoutine, because planeFire starts that routine for PlaneRotate.
			StopCoroutine("hcMgRoutine");
		}
	}

}
