/*
 * Moves the object forever with one-second LeanTween moves to local Y tween_value_down, then
 * tween_value_up, waiting down_time and up_time after each start; touching it damages the player
 * by damage_cost.
 */
using UnityEngine;
using System.Collections;

public class spike_tiles : MonoBehaviour {

	public float tween_value_up;
	public float tween_value_down;
	public float up_time;
	public float down_time;
	public float damage_cost;

	private Vector3 up_pos;
	private Vector3 down_pos;

	// Use this for initialization
	void Start () {
		up_pos = transform.position;
		StartCoroutine("move_spikes");
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator move_spikes(){

		while(true){
			// Cancelling first stops a still-running tween when down_time or up_time is under one
			// second.
			LeanTween.cancel(gameObject);
			LeanTween.moveLocalY(gameObject, tween_value_down, 1f);
			yield return new WaitForSeconds(down_time);
			LeanTween.cancel(gameObject);
			LeanTween.moveLocalY(gameObject, tween_value_up, 1f);
			yield return new WaitForSeconds(up_time);
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == Constants.TANK3D_TAG_PLAYER){
			Debug.Log("Player Damage");
			other.gameObject.GetComponent<HealthController>().getHitWithDamage(damage_cost,0,false);
		}
	}
}
