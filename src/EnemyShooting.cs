using UnityEngine;

public class EnemyShooting : MonoBehaviour
{
	public int damagePerShot = 20;                  // The damage inflicted by each bullet.
	public float timeBetweenBullets = 0.15f;        // The time between each shot.
	public float range = 100f;                      // The distance the gun can fire.
	public GameObject GunPos;

	float timer;                                    // A timer to determine when to fire.
	Ray shootRay;        // A ray from the gun end forwards.
	RaycastHit shootHit = new RaycastHit();                                // A raycast hit to get information about what was hit.
	int shootableMask;                          // A layer mask so the raycast only hits things on the shootable layer.
	ParticleSystem gunParticles;                    // Reference to the particle system.
	LineRenderer gunLine;                           // Reference to the line renderer.
	AudioSource gunAudio;                           // Reference to the audio source.
	Light gunLight;                                 // Reference to the light component.
	float effectsDisplayTime = 0.2f;              // The proportion of the timeBetweenBullets that the effects will display for.
	Vector3 targetdir;

	void Awake ()
	{
		shootableMask = LayerMask.GetMask (new string[]{ Constants.TANK3D_TAG_PLAYER });
		targetdir = this.transform.forward;
		gunParticles = GetComponent<ParticleSystem> ();
		gunLine = GetComponent <LineRenderer> ();

		gunAudio = GameObject.FindGameObjectWithTag ("EnemyFireSound").GetComponent<AudioSource> ();
		gunLight = GetComponent<Light> ();
	}


	void Update ()
	{
		// Add the time since Update was last called to the timer.
		timer += Time.deltaTime;

		// If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
		if (timer >= timeBetweenBullets * effectsDisplayTime)
		{
			// ... disable the effects.
			DisableEffects ();
		}
	}


	public void DisableEffects ()
	{
		// Disable the line renderer and the light.
		gunLine.enabled = false;
		gunLight.enabled = false;

	}


	public void Shoot (float damage = 20)
	{
		// Reset the timer.
		timer = 0f;

		// Play the gun shot audioclip.
		gunAudio.Play ();

		// Stop the particles from playing if they were, then start the particles.
		gunParticles.Stop ();
		gunParticles.Play ();

		// Enable the line renderer and set it's first position to be the end of the gun.
		gunLine.enabled = true;
		gunLine.SetPosition (0, transform.position);

		// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
		shootRay.origin = GunPos.transform.position;
		shootRay.direction = GunPos.transform.forward;

		RaycastHit hit;
		if (Physics.Raycast (GunPos.transform.position, GunPos.transform.forward, out hit, range)) {
			Debug.DrawLine (GunPos.transform.position, hit.point);
			if (hit.collider.gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
				gunLine.SetPosition (1, hit.point);
				hit.collider.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage, 1, true);
			} else {
				gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
			}
		} else {
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}



	}

}
