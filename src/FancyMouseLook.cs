/*
 * Turns the object from mouse movement: horizontal motion yaws around world up, vertical motion
 * pitches around the object's own x axis.
 */
using UnityEngine;

public class FancyMouseLook : MonoBehaviour {
	public bool invert=false;
	public float sensitivity = 10;
	
	void Update () {
		Vector2 mouseAxis = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		
		transform.Rotate(new Vector3(0,mouseAxis.x*sensitivity, 0), Space.World);
		transform.Rotate(new Vector3(mouseAxis.y*-sensitivity, 0, 0), Space.Self);
	}
}
