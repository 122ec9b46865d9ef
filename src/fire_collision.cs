/*
 * Models a fire that loses particle emission while a waterSpray-tagged collider overlaps it, and
 * that damages a player-tagged object every two seconds while the player stays inside. Start
 * derives per-step decrements for the sparkles and Glow objects so they fall in proportion to this
 * object's own emission rate. When this object's rate reaches zero, the fire destroys itself and
 * sets Constants.isFire.
 */
using UnityEngine;
using System.Collections;

public class fire_collision : MonoBehaviour {
    bool is_water;
    public GameObject sparkles,Glow;
    public float emmision_decrease_rate = 2;
    float sparkles_decrease_rate;
    float glow_decrease_rate;
    public float set_damage;
    bool is_player_enter;
	// Use this for initialization
	void Start () {
        // Scales emmision_decrease_rate by the ratio of the child's rate to this object's rate.
        // For example, sparkles at 40, this object at 20 and a rate of 2 give 4 per step, so all
        // three rates reach zero after the same number of steps.
        sparkles_decrease_rate = (sparkles.particleSystem.emissionRate*emmision_decrease_rate)/(1.0f*this.particleSystem.emissionRate);
        glow_decrease_rate = (Glow.particleSystem.emissionRate*emmision_decrease_rate)/(1.0f*this.particleSystem.emissionRate);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // These flags keep overlapping colliders from starting a second coroutine; leaving stops it.
        if (other.CompareTag("waterSpray") && !is_water)
        {
            is_water = true;
            StartCoroutine("decrease_emmission");
        }
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER) && !is_player_enter)
        {
            is_player_enter = true;
            StartCoroutine("decrease_player_health", other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        Debug.Log("Collision Exit");
        if (other.CompareTag("waterSpray") && is_water)
        {
            is_water = false;
            StopCoroutine("decrease_emmission");
        }
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            is_player_enter = false;
            StopCoroutine("decrease_player_health");

        }
    }
    IEnumerator decrease_player_health(GameObject other)
    {
       
        while (is_player_enter)
        {
            // Damage is applied once on entry and then every two seconds; the loop ends when
            // is_player_enter is cleared or when OnTriggerExit stops the coroutine by name.
            other.gameObject.GetComponent<HealthController>().getHitWithDamage(set_damage,0, false);
            yield return new WaitForSeconds(2.0f);
        }
        yield return new WaitForSeconds(0.1f);
    }
    IEnumerator decrease_emmission()
    {
        while (is_water)
        {
            this.gameObject.particleSystem.emissionRate -= emmision_decrease_rate;
            Glow.particleSystem.emissionRate -= glow_decrease_rate;
            sparkles.particleSystem.emissionRate -= sparkles_decrease_rate;
            if (this.gameObject.particleSystem.emissionRate <= 0)
            {
                GameObject.Destroy(this.gameObject);
                is_water = false;
               
                Constants.isFire = true;
            }
            yield return new WaitForSeconds(1.0f);
        }
        yield return new WaitForSeconds(0.1f);
    }
}
