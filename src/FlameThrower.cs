/*
 * Turns flame emission on or off on request, and drains the health of enemy-tagged colliders it
 * stays touching.
 */
using UnityEngine;

public class FlameThrower : MonoBehaviour 
{
	public ParticleSystem Flame;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Fire(bool trigger)
	{
		if (trigger == true)
			Flame.enableEmission=true;
		else
			Flame.enableEmission=false;
	}
	
	void OnCollisionStay(Collision collision)
	{
		HealthController hc = collision.collider.GetComponent<HealthController>();

		if (hc && hc.CompareTag(Constants.TANK3D_TAG_ENEMY)) 
		{
			// Scaled by deltaTime, this takes one point of health per second of contact.
			hc.health -= 1.0f * Time.deltaTime;
		}
	}
}
