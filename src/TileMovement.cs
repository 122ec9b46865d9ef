/*
 * Ping-pongs a tile along local X or Z toward value in an endless loop. On most levels floating
 * tiles start moving in Start; on level 2 they wait until the player first enters their trigger.
 */
using UnityEngine;

public class TileMovement : MonoBehaviour {
	public bool Xaxis;
	public float value;
	public bool is_floating;
    public bool is_misc;
    public float floating_speed;
	
	private float speed;
	private int count;
	// Use this for initialization
	void Start () {
		count = 0;

        if (is_misc) {
            speed = floating_speed;
        }
        else {
            // The LeanTween argument is a duration: plain tiles take 10 seconds per leg, misc
            // tiles take floating_speed.
            speed = 10.0f;
        }
		if (is_floating && Constants.Selected_Level != 2) {
			if (Xaxis) {
				LeanTween.moveLocalX (gameObject, value, speed).setLoopPingPong ().setUseEstimatedTime (true);
			}
			else {
				LeanTween.moveLocalZ (gameObject, value, speed).setLoopPingPong ().setUseEstimatedTime (true);				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		// count stops repeated entries from starting a second tween.
		if (other.tag == Constants.TANK3D_TAG_PLAYER && count == 0 && Constants.Selected_Level == 2) {
			count++;
			if (is_floating) {
				if (Xaxis) {
					LeanTween.moveLocalX (gameObject, value, speed).setLoopPingPong ().setUseEstimatedTime (true);
				}
				else {
					LeanTween.moveLocalZ (gameObject, value, speed).setLoopPingPong ().setUseEstimatedTime (true);				
				}
			}
		}
	}

}
