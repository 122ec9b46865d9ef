/*
 * Rotates this object about its local Y axis by the given amount; fire does nothing.
 */
using UnityEngine;

public class TurretController : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	public void fire () {
	}
	public void turnTurret(float turretTorque) {
		gameObject.transform.Rotate(new Vector3(0, turretTorque, 0));
	}
}
