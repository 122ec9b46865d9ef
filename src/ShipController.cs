/*
 * Drives a six-wheel tracked vehicle through WheelColliders from two inputs that add together. The
 * move methods, called by the keyboard and followTurret, set per-side torques in speedLeft and
 * speedRight. ControlChanged, fed by the joystick, sets a shared drive torque, a brake torque and
 * the rear steer angles. FixedUpdate applies the sum only when the object is tagged PlayerTank,
 * and it updates the backward flag that moveLeft and moveRight use to swap their signs when
 * reversing. The turret methods rotate toFollow directly.
 */
using UnityEngine;
using System.Collections;

public class ShipController : MonoBehaviour {
	public WheelCollider leftFront;
	public WheelCollider leftMiddle;
	public WheelCollider leftBack;
	public WheelCollider rightFront;
	public WheelCollider rightMiddle;
	public WheelCollider rightBack;
	public GameObject toFollow;
	
	public float forwardTorque = 500f;
	public float turretTorque = 0.5f;

	private const float steerTorque = 1f;
	private const float steerBiasHigh = 1.05f;
	private const float steerBiasLow = 1f;
	private const float tireDispTorque = 10f;
	private const float speedMax = 70f;
	private const float chainBias = .1f;
	private float speedLeft;
	private float speedRight;
	private float backwardTorque = 40f;
	public float t_speed_max = 10;
	public float t_streerAngle = 10;
	private float t_speed;
	private float t_brake;
	private bool backward;

	void Start()
	{
		// Reverse torque is two thirds of forward, for example 500 gives about 333.3. It overrides
		// the field's initial value.
		backwardTorque = forwardTorque * 2f/3f;
		// Lowers the rigidbody's center of mass 1.8 units below the origin, which makes the
		// vehicle harder to tip.
		rigidbody.centerOfMass = new Vector3(0, -1.8f, 0);
		speedLeft = 0;
		speedRight = 0;
		backward = false;
	}
	
	public void setIdle()
	{
		speedLeft = 0;
		speedRight = 0;
	}
	
	/// <summary>
	/// Sets both sides to the larger signed value, which ends a turn. For example, left 500 and
	/// right -500 become 500 and 500.
	/// </summary>
	public void setIdleRotation()
	{
		if(speedLeft > speedRight)
		{
			speedRight = speedLeft;
		}
		else
		{
			speedLeft = speedRight;
		}
	}
	
	public void followTurret()
	{
		// Both headings are brought into 0 to 360 before they are compared.
		float angle = (transform.rotation.eulerAngles.y + 360) % 360;
		float turretAngle = (toFollow.transform.rotation.eulerAngles.y + 360) % 360; 
		
		// Makes the hull heading relative to the turret; turretAngle becomes 0, so the tests below
		// compare against zero.
		angle -= turretAngle;
		turretAngle -= turretAngle;
		
		// Wraps the difference into -180 to 180. For example, hull 350 and turret 10 give 340,
		// which becomes -20.
		if(angle < -180)
		{
			angle = angle + 360;
		}
		if(angle > 180)
		{
			angle = angle - 360;
		}
		
		// Within 5 degrees of the turret the tank drives straight. Otherwise it pivots, with one
		// side in reverse, according to the sign of the difference.
		if((turretAngle + 5) > Mathf.Abs(angle))
		{
			moveForward();
		}
		else if(angle > turretAngle)
		{
			
			speedLeft = -forwardTorque * steerTorque;
			// The forward side gets 1.05 × 1.1 = 1.155 times the torque. With forwardTorque 500
			// that is left -500 and right 577.5.
			speedRight = (forwardTorque * steerTorque * steerBiasHigh) * 1.1f;
		}
		else if(angle < turretAngle)
		{
			speedLeft = (forwardTorque * steerTorque * steerBiasHigh);
			speedRight = -forwardTorque * steerTorque;
		}
	}
	
	public void moveForward()
	{
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
	}
	
	public void moveBackward()
	{
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
	}
	
	public void moveLeft()
	{
		// When reversing, the signs of both sides are swapped compared with the forward case.
		if(!backward)
		{
			speedLeft = -forwardTorque * steerTorque;
			speedRight = (forwardTorque * steerTorque * steerBiasHigh) * 1.1f;
		}
		else
		{
			speedLeft = (forwardTorque * steerTorque);
			speedRight = -(forwardTorque * steerTorque * steerBiasHigh) * 1.1f;
		}
	}
	
	public void moveRight()
	{
		if(!backward)
		{
			speedLeft = (forwardTorque * steerTorque * steerBiasHigh);
			speedRight = -forwardTorque * steerTorque;
		}
		else
		{
			speedLeft = -(forwardTorque * steerTorque * steerBiasHigh);
			speedRight = (forwardTorque * steerTorque);
		}
	}
	
	public void turnTurretLeft()
	{		
		toFollow.transform.Rotate(new Vector3(0, -turretTorque, 0));
	}
	
	public void turnTurretRight()
	{
		toFollow.transform.Rotate(new Vector3(0, turretTorque, 0));
	}

	/// <summary>
	/// The factor scales turretTorque each call; with no Time.deltaTime, the rotation depends on
	/// how often it is called.
	/// </summary>
	public void turnTurretLeft(float factor)
	{
		toFollow.transform.Rotate(new Vector3(0, -turretTorque * factor , 0));
	}
	
	public void turnTurretRight(float factor)
	{
		toFollow.transform.Rotate(new Vector3(0, turretTorque * factor, 0));
	}

	void LateUpdate()
	{
	}
	
	public void fireRocket()
	{
        StartCoroutine(fireRocketCoroutine());
	}

    IEnumerator fireRocketCoroutine()
    {
        yield return null;
    }
    public void fireGuidedRocket()
    {
        // Plays the tank's AudioSource only for the PlayerTank tag and only while sound is
        // enabled.
        if (this.gameObject.CompareTag("PlayerTank"))
        {
            if (Methods.isSoundEnabled)
            {
                this.gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }

	public void ControlChanged(Vector3 change)
	{
        // The drive torque is the vertical axis times forwardTorque, for example 0.5 × 500 = 250.
        t_speed = change.y * forwardTorque;

        // check is break need to apply
        if (leftMiddle.rpm > 0)
        {
            if (change.y < 0)
            {
                // Brakes when the stick opposes the current wheel spin, for example rpm 20 and y
                // -0.4 give a brake of 200. At exactly 0 rpm the previous brake value is kept.
                t_brake = Mathf.Abs(change.y) * forwardTorque;
            }
            else
            {
                t_brake = 0;
            }
        }
        else if (leftMiddle.rpm < 0)
        {
            if (change.y > 0)
            {
                t_brake = Mathf.Abs(change.y) * forwardTorque;
            }
            else
            {
                t_brake = 0;
            }
        }

        // check is turn need to apply
		if(change.x >.3 || change.x < -.3f)
		{
			// Outside a ±0.3 dead zone, the rear wheels steer opposite to x. For example, x 0.5
			// with t_streerAngle 10 gives -5 degrees.
			leftBack.steerAngle = change.x * -t_streerAngle ;
			rightBack.steerAngle = change.x * -t_streerAngle ;
			
		}else{
			leftBack.steerAngle = 0 ;
			rightBack.steerAngle = 0 ;
		}

        // check is max speed reach
        if (leftMiddle.rpm >= t_speed_max)
        {
            // Forward drive is cut at t_speed_max rpm and reverse at half of it, for example 10
            // and -5. Only t_speed is zeroed; the brake and side torques still apply.
            t_speed = 0;
        }
        else if (leftMiddle.rpm <= -(t_speed_max/2))
        {
            t_speed = 0;
        }
	}

	void FixedUpdate()
	{
        if (gameObject.CompareTag("PlayerTank"))
        {
            // The halving repeats every physics step while above speedMax, for example 500, then
            // 250, then 125.
            if (Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax)
            {
                speedLeft /= 2;
                speedRight /= 2;
            }

            // The joysticks' torque (ControlChanged) plus each side's torque from the move methods.
            leftFront.motorTorque = t_speed + speedLeft;
            leftMiddle.motorTorque = t_speed + speedLeft;
            leftBack.motorTorque = t_speed + speedLeft;
            rightFront.motorTorque = t_speed + speedRight;
            rightMiddle.motorTorque = t_speed + speedRight;
            rightBack.motorTorque = t_speed + speedRight;

            leftFront.brakeTorque = t_brake;
            leftMiddle.brakeTorque = t_brake;
            leftBack.brakeTorque = t_brake;
            rightFront.brakeTorque = t_brake;
            rightMiddle.brakeTorque = t_brake;
            rightBack.brakeTorque = t_brake;
        }

        // Backward is true only while both middle wheels turn below -2 rpm.
        if (transform.CompareTag("PlayerTank"))
        {
            backward = false;
            if (rightMiddle.rpm < -2 && leftMiddle.rpm < -2)
            {
                backward = true;
            }
        }
    }
}
