/*
 * Cycles a flame: the trigger collider and particles are on for flame_in_time, then off for
 * flame_out_time. Entering the trigger starts a loop that damages the player every 0.2 seconds
 * until is_in_fire clears on exit or flame-out.
 */
using UnityEngine;
using System.Collections;

public class dragon_head : MonoBehaviour {

	public float flame_in_time;
	public float flame_out_time;
	public float fire_range;
	public float damage_cost;

	private bool is_in_fire;

	// Use this for initialization
	void Start () {
		is_in_fire = false;
		StartCoroutine("flame_in_out");
	}
	
	IEnumerator flame_in_out(){
		while(true){
			collider.enabled = true;
			gameObject.particleSystem.Play();
			yield return new WaitForSeconds(flame_in_time);
			collider.enabled = false;
			gameObject.particleSystem.Stop();
			is_in_fire = false;
			yield return new WaitForSeconds(flame_out_time);
		}
	}


	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
		// Checking is_in_fire keeps a second damage loop from starting while one already runs.
		if(other.tag == Constants.TANK3D_TAG_PLAYER && !is_in_fire){
			is_in_fire = true;
			StartCoroutine(in_fire_coroutine());
		}
	}

	void OnTriggerExit(Collider other){
		if(other.tag == Constants.TANK3D_TAG_PLAYER){
			is_in_fire = false;
		}
	}
	
	
	IEnumerator in_fire_coroutine()
	{
		while(is_in_fire){
			yield return new WaitForSeconds(0.2f);
			// Rechecked after the wait, so a player who left meanwhile takes no hit.
			if(is_in_fire)
				GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>().getHitWithDamage(damage_cost*10, 0, false);
		}
	}
}
