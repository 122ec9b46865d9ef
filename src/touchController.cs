/*
 * Turns touches into ShipController commands. A touch that starts on the left half of the screen
 * acts as a movement stick and one on the right half as a turret stick, each measured from where
 * it began. Each LateUpdate first updates the tracked indices from their finger ids and then
 * issues the commands. With no left touch the tank is set idle.
 */
using UnityEngine;

public class touchController : MonoBehaviour {
	public ShipController Tank;	

	/// <summary>
	/// -1 means no touch is tracked on that side.
	/// </summary>
	private int leftTouchIndex = -1;
	private int rightTouchIndex = -1;
	// A lifted finger moves the later touches down the list, so each side follows its own finger.
	private int leftFingerId = -1;
	private int rightFingerId = -1;
	
	private Vector2 initialPositionLeft;
	private Vector2 initialPositionRight;
	
	/// <summary>
	/// Dead zones: a finger must move a twentieth of the screen width sideways or a sixteenth of
	/// its height vertically before a command is issued, e.g. 64 px and 45 px on 1280x720.
	/// </summary>
	private float turretFactor = Screen.width/20;
	private float moveFactor = Screen.height/16;	
	private float turnFactor = Screen.width/20;

	// Update is called once per frame
	void LateUpdate () {
		touchInput();
		
	}
	
	private void touchInput() {
		for (int i = 0; i < Input.touchCount; ++i) {
			if(leftTouchIndex > -1 && Input.GetTouch(i).fingerId == leftFingerId) leftTouchIndex = i;
			else if(rightTouchIndex > -1 && Input.GetTouch(i).fingerId == rightFingerId) rightTouchIndex = i;
			
			if(Input.GetTouch(i).phase == TouchPhase.Began) {
				// A touch starting exactly on the centre line is claimed by neither side.
				if(Input.GetTouch(i).position.x < Screen.width/2) {
					leftTouchIndex = i;
					leftFingerId = Input.GetTouch(i).fingerId;
					initialPositionLeft = Input.GetTouch(i).position;
				}
				else if(Input.GetTouch(i).position.x > Screen.width/2) {
					rightTouchIndex = i;
					rightFingerId = Input.GetTouch(i).fingerId;
					initialPositionRight = Input.GetTouch(i).position;
				}
			}
			
			else if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled) {
				// Only the side whose index matches is cleared, so ending any other finger leaves
				// both sides as they were.
				if(i == leftTouchIndex) {
					leftTouchIndex = -1;

				}
				else if(i == rightTouchIndex) {
					rightTouchIndex = -1;
				}
			}
		}
		
		if(rightTouchIndex > -1) {
			if(initialPositionRight.x > Input.GetTouch(rightTouchIndex).position.x + (turretFactor)) {
				Tank.turnTurretLeft();
			}
			if(initialPositionRight.x < Input.GetTouch(rightTouchIndex).position.x - (turretFactor)) {
				Tank.turnTurretRight();
			}
		}
		
		if(leftTouchIndex > -1) {
			if(initialPositionLeft.y > Input.GetTouch(leftTouchIndex).position.y + (moveFactor)) {
				Tank.moveBackward();
			}
			if(initialPositionLeft.y < Input.GetTouch(leftTouchIndex).position.y - (moveFactor)) {
				Tank.moveForward();
			}
			// The vertical and horizontal checks are separate, so a diagonal drag makes both
			// calls, in the order written.
			if(initialPositionLeft.x > Input.GetTouch(leftTouchIndex).position.x + (turnFactor)) {
				Tank.moveLeft ();
			}
			if(initialPositionLeft.x < Input.GetTouch(leftTouchIndex).position.x - (turnFactor)) {
				Tank.moveRight ();
			}
		}
		else {

			Tank.setIdle();
		}
		
	}
}
