/*
 * Each frame, eases this object's position and rotation toward the target's.
 */
using UnityEngine;

public class FancyFollow : MonoBehaviour {
	
	public Transform target;
	public float positionTime=1.0f;
	public float rotationTime=1.0f;
	
	void Update () {
		// Each frame closes deltaTime/positionTime of the remaining gap: at 60 fps with time 1,
		// about a sixtieth.
		transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime / positionTime);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime / rotationTime);
	}
}
