/*
 * Drives the boat from a joystick: vertical input moves it forward, horizontal input turns it, and
 * at start the tagged player-position object is parented to the boat and placed at its position.
 */
using UnityEngine;

public class MoveBoat : MonoBehaviour {
	public CNAbstractController MovementJoystick;
	public Vector3 gravity;

	int interval = 0;
	public float speed = 25.0F;
	public float rotate_angle =1f;
	

	
	// Use this for initialization
	void Start () {
		GameObject playerPos = GameObject.FindGameObjectWithTag (Constants.TAG_PLAYER_POSITION);
		playerPos.transform.parent = this.transform;
		playerPos.transform.position = this.transform.position;

	}
	
	// Update is called once per frame
	void Update () {
		float h = MovementJoystick.GetAxis ("Horizontal");
		float v = MovementJoystick.GetAxis ("Vertical");

		// Both axes under 0.2 form a dead zone; h=0.1, v=0.5 still moves the boat.
		if (Mathf.Abs (h) < 0.2f && Mathf.Abs (v) < 0.2f) {
			h = 0;
			v = 0;
		} else {

			transform.Translate (Vector3.forward * v * speed * Time.deltaTime);
			transform.Rotate (Vector3.up * rotate_angle * h * Time.deltaTime);
			Debug.Log("Calling Right");
		}
	}
}
