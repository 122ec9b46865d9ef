/*
 * Orbits the Cube-tagged object about axis at rotationSpeed degrees per second, while easing its
 * distance toward radius at radiusSpeed units per second.
 */
using UnityEngine;

public class PlaneAroundScript : MonoBehaviour {
	GameObject cube;
	public Transform center;
	public Vector3 desiredPosition;
	public Vector3 axis = Vector3.up;
	public float radius = 2f; // assigning radius to (x, y, z)..
	public float radiusSpeed = 0.5f;
	public float rotationSpeed = 80f;
	
	void  Start (){
		cube = GameObject.FindWithTag("Cube");
		center = cube.transform;
		// Snaps the start position onto a sphere of the current radius around the center before
		// orbiting.
		transform.position = (transform.position - center.position).normalized * radius + center.position;
		radius = 2.0f;
		
	}
	
	
	void  Update (){
		transform.RotateAround (center.position, axis, rotationSpeed * Time.deltaTime);
		Vector3 angles = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(angles.x, angles.y + rotationSpeed * Time.deltaTime / 360f, angles.z);
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
	}
}
