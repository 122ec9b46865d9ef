/*
 * Carries out one shot at a chosen target. OnGunFired turns the shooter toward it, then either
 * damages and alerts a living enemy or kills a living civilian. It also plays the Fire animation
 * and sound, and passes the target to the child PlayerShooting after 0.1 seconds. Start finds the
 * fire and reload sounds by tag, and OnEnable shows the gun and caches PlayerShooting, so both
 * must run before shots arrive. A counter plays the reload sound on every fifth count.
 */
using UnityEngine;
using System.Collections;

using CnControls;

public class GunFire : MonoBehaviour
{

	public GameObject Gun;



	public GameObject Muzzle;


	private AudioSource gunfiresound;
	private AudioSource ReloadSound;

	/// <summary>
	/// The count starts at 1, so the first reload sound follows the fourth shot (counts 2, 3, 4,
	/// 5).
	/// </summary>
	private int bullet =1;


	private PlayerShooting player_shoot;

	void Start()
	{
		gunfiresound = GameObject.FindGameObjectWithTag ("GunSound").GetComponent<AudioSource> ();

		ReloadSound = GameObject.FindGameObjectWithTag ("ReloadSound").GetComponent<AudioSource> ();
	}

	void OnEnable () {
		Gun.SetActive (true);

		// Takes the first PlayerShooting found in this object or its children; indexing throws if
		// there is none.
		player_shoot = gameObject.GetComponentsInChildren<PlayerShooting>()[0];


	}



	public void animFireEvent()
	{

	}

	IEnumerator ShotLaser( GameObject Hit)
	{
		yield return new WaitForSeconds(0.1f);

		player_shoot.Shoot (Hit);

	}

	public void OnGunFired(GameObject Hit, bool isOfficeWorker){
		if (!isOfficeWorker) {
	
			// Enemies at zero health are skipped, with no turn, sound or count.
			if (Hit.collider.GetComponent<HealthController> ().health > 0) {

				// Zeroing the target's height makes LookAt turn the shooter only around the
				// vertical axis.
				Vector3 targetPostition = new Vector3 (
					                          Hit.transform.position.x,
					                          0.0f,
					                          Hit.transform.position.z);

				transform.LookAt (targetPostition);
				Hit.collider.GetComponent<HealthController> ().getHitWithDamage (5.0f, 1, true);

				AIController aiController = Hit.collider.GetComponent<AIController> ();
				if (aiController) {
					Hit.collider.GetComponent<AIController> ().isAlert = true;
					Hit.collider.GetComponent<AIController> ().isNeedToChase = true;
					Hit.collider.GetComponent<AIController> ().AttackThreshold = 7.0f;
					if (aiController.lineofsight) {
						Hit.collider.GetComponent<AIController> ().lineofsight.SetActive (false);
					}
				}

				gameObject.GetComponent<Animator> ().SetTrigger ("Fire");
				StartCoroutine (ShotLaser (Hit));

				gunfiresound.Play ();


				bullet++;

				if (bullet % 5 == 0) {
					Invoke ("playReloadSound", 0.3f);
				}
			}

		
		
	} else {
		if(Hit.collider.GetComponent<randoCivillianMovement>().is_alive){
			Hit.collider.GetComponent<randoCivillianMovement> ().die ();

			Vector3 targetPostition = new Vector3 (
				Hit.transform.position.x,
				0.0f,
				Hit.transform.position.z);

			transform.LookAt (targetPostition);

			gameObject.GetComponent<Animator> ().SetTrigger ("Fire");
			StartCoroutine (ShotLaser (Hit));

			gunfiresound.Play ();


			bullet++;

			if (bullet % 5 == 0) {
				Invoke ("playReloadSound", 0.3f);
			}


		}


	}

	}



	IEnumerator animatemuzzle()
	{
		Muzzle.SetActive (true);
		yield return new WaitForSeconds(0.1f);
		Muzzle.SetActive (false);

	}




	void playReloadSound()
	{
		ReloadSound.Play ();
	}



}
