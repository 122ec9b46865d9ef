using UnityEngine;

/// <summary>
/// The player's gun effects. Each shot flashes the light and particles and draws the shot line
/// from the gun to the target for effectsDisplayTime seconds. GunFire deals the damage.
/// </summary>
public class PlayerShooting : MonoBehaviour
{
	public float effectsDisplayTime = 0.03f;

	float timer;
	ParticleSystem gunParticles;
	LineRenderer gunLine;
	Light gunLight;

	void Awake()
	{
		gunParticles = GetComponent<ParticleSystem>();
		gunLine = GetComponent<LineRenderer>();
		gunLight = GetComponent<Light>();
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (timer >= effectsDisplayTime)
		{
			if (gunLine != null)
				gunLine.enabled = false;
			if (gunLight != null)
				gunLight.enabled = false;
		}
	}

	public void Shoot(GameObject target)
	{
		timer = 0f;
		if (gunLight != null)
			gunLight.enabled = true;
		if (gunParticles != null)
		{
			gunParticles.Stop();
			gunParticles.Play();
		}
		if (gunLine != null)
		{
			gunLine.enabled = true;
			gunLine.SetPosition(0, transform.position);
			gunLine.SetPosition(1, target.transform.position);
		}
	}
}
