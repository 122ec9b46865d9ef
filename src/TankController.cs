/*
 * Drives a six-wheeled vehicle through two stored torque values, one per side. The move, steer and
 * followTurret methods only write those values, and FixedUpdate copies them onto the three wheel
 * colliders of each side, but only on objects tagged PlayerTank. FixedUpdate also sets the
 * backward flag that the steer methods read.
 */
using UnityEngine;

public class TankController : MonoBehaviour {
	private float speedLeft;
	private float speedRight;
	private static float steerTorque = 1f;
	private static float steerBiasHigh = 1.05f; //higher is more sensitive to left-right input
	private static float steerBiasLow = 1f;
	
	private bool backward = false;
	
	public WheelCollider leftFront;
	public WheelCollider leftMiddle;
	public WheelCollider leftBack;
	public WheelCollider rightFront;
	public WheelCollider rightMiddle;
	public WheelCollider rightBack;
	
	public float forwardTorque = 500f;
	private float backwardTorque = 40f;
	private static float tireDispTorque = 10f;
	private static float turretTorque = (0.05f * 10);
	
	private static float speedMax = 70f; //limits forward speed
	private static float chainBias = 0.1f; //how strong the chain forces the tanks down
	
	public GameObject toFollow; // the turret being controlled by this joystick
	
	void Start () {

		//set center of mass lower to make it more rollover safe
		rigidbody.centerOfMass = new Vector3(0.0f, -1.8f, 0.0f);
		// Derived here from the Inspector's forwardTorque, e.g. 500*2/3 ≈ 333.3.
		backwardTorque = forwardTorque * 2/3;
		
		speedLeft = 0;
		speedRight = 0;
		backward = false;
	}
	
	public void setIdle () {
		speedLeft = 0;
		speedRight = 0;
	}
	
	public void followTurret () {
		// The tank's yaw minus the turret's, wrapped into -180..180. Example: tank 350, turret 10
		// gives 340, which wraps to -20, so the rot < turret branch sets left 525 and right -500,
		// the same torques as moveRight.
		float rot = (transform.rotation.eulerAngles.y + 360) % 360;
		float turret = (toFollow.transform.rotation.eulerAngles.y + 360) % 360;
		
		rot = rot - turret;
		turret = turret - turret; // resets turret to 0.
		
		
		if(rot < -180f)
			rot = rot + 360f;
		if(rot > 180f)
			rot = rot - 360f;
		
		// Within 5 degrees of the turret's heading the tank drives straight instead of turning.
		if(((turret + 5f) > Mathf.Abs(rot))) {
			this.moveForward();
		}
		else if(rot > turret) {
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		else if(rot < turret) {
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
		
	}
	
	public void moveForward () {
		
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
		
	}
	
	public void moveBackward () {
		
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
		
		
	}
	
	public void moveLeft () {
		// While the middle wheels were last seen turning backward the torques are mirrored, e.g.
		// left +500 and right -577.5 (500*1.05*1.1).
		if(!backward) {
			speedLeft = - forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		else {
			speedLeft = + forwardTorque * steerTorque * steerBiasLow;
			speedRight = -forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		
		
		
	}
	
	public void moveRight () {
		
		if(!backward) {
			speedLeft = forwardTorque * steerTorque * steerBiasHigh;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;	
		}
		else {
			speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
			speedRight = forwardTorque * steerTorque * steerBiasLow;	
		}
	}
	
	public void turnTurretLeft () {
		// turretTorque is 0.5, so each call turns the followed object half a degree about its
		// local Y axis.
		toFollow.transform.Rotate (new Vector3 (0, -1 * turretTorque, 0));
	}
	
	public void turnTurretRight () {
		toFollow.transform.Rotate (new Vector3 (0, turretTorque, 0));
	}
	
	void LateUpdate () {
	}
	
	public void fireRocket () {
		if(gameObject.CompareTag("PlayerTank")) {
			this.gameObject.GetComponent<AudioSource>().Play();
		}
	}
	
	void FixedUpdate () {
		
		//here goes the movement stuff
		if(tag == "PlayerTank") {
			//limit the forward speed of the vehicle
			if(Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax) {  //if the speed is too high, get rid of half the force
				// The halving changes the stored values, so each physics step above 70 rpm halves
				// them again (500, 250, 125) until a move method writes new ones.
				speedLeft/=2;
				speedRight/=2;
			}
			
			leftFront.motorTorque = speedLeft;
			leftMiddle.motorTorque = speedLeft;
			leftBack.motorTorque = speedLeft;
			rightFront.motorTorque = speedRight;
			rightMiddle.motorTorque = speedRight;
			rightBack.motorTorque = speedRight;
			
			// This is worked out after the torques are applied, so it only affects the next steer
			// call.
			backward = false;
			if(rightMiddle.rpm < -2f && leftMiddle.rpm < -2f)
				backward = true;
		}
	}	
}
