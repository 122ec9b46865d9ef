/*
 * Drives one enemy aircraft's flight pattern, chosen by Movement, and tells its
 * GenericCannonScript when to fire. startMovement picks a random spin time, resets the tracked
 * distance and starts one coroutine for the pattern. Most patterns fly straight along the heading
 * set by customLookAt, while distanceCoroutine waits for the z gap to shrink to fireDistance and
 * then calls planeFire once. Helicopter_Circle closes to copterStopDistance, calls hcFire and
 * orbits the player; PlaneRotate closes to fireDistance, circles while firing for spinTime
 * seconds, then stops firing and flies on. resetMovement and resetWrapSettings clear per-run state
 * so an aircraft can be reused.
 */
using UnityEngine;
using System.Collections;
using System;
public class GenericMovementScript : MonoBehaviour {

	public enum MovementType
	{
		Straight,
		StraightToLeft,
		StraightToRight,
		Helicopter_Circle,
		UpDown,
		LeftRight,
		PlaneRotate
	}
	public static event Action<MovementType> OnStartFiring;

	const float MIN_SPIN_TIME=5;
	const float MAX_SPIN_TIME=8;
	public GenericCannonScript cannon;
	public bool isCopter;
	public GameObject jetBody;
	private GameObject player;

	public MovementType Movement;

	private int movementId;
	public float movementSpeed;


	public float circleSpeed;
	public float copterStopDistance;
	private float currentDistance;
	public float fireDistance;

	public float upDownOffset;
	public float upDownTime;

	public float leftRightOffset;
	public float leftRightTime;

	bool hasRotated;

	/// <summary>
	/// axis, radius, radiusSpeed and rotationSpeed shape only the PlaneRotate orbit.
	/// </summary>
	public Vector3 axis = Vector3.up;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 30.0f;

	int startShots;

	Transform center;
	public Vector3 desiredPosition;
	private float spinTime;
	float rotationTimer;

	void Awake () {
		player = Methods.getPlayer ();
		// The orbit centre is the player's transform, so it follows the player as it moves.
		center = player.transform;
	}

	public void startMovement(){
		spinTime = UnityEngine.Random.Range (MIN_SPIN_TIME, MAX_SPIN_TIME);
		// A large starting distance stops the banking checks in the straight-to-side patterns from
		// passing before distanceCoroutine has measured.
		currentDistance = 9999;

		if (Movement != MovementType.PlaneRotate && !isCopter) {
			// Plain fly-by planes always fire at a z gap of 80, whatever fireDistance was set to
			// in the inspector.
			fireDistance=80;
		}

		switch (Movement) {
		case MovementType.Straight:
			StartCoroutine("straightCoroutine");
			break;
		case MovementType.StraightToLeft:
			StartCoroutine("straightToLeftCoroutine");
			break;
		case MovementType.StraightToRight:
			StartCoroutine("straightToRightCoroutine");
			break;
		case MovementType.Helicopter_Circle:
			StartCoroutine("circleCoroutine");
			break;
		case MovementType.UpDown:
			StartCoroutine("upDownCoroutine");
			break;
		case MovementType.LeftRight:
			StartCoroutine("leftRightCoroutine");
			break;
		case MovementType.PlaneRotate:
			StartCoroutine("planeCircleCoroutine");
			break;		
		}
	}

	MovementType getRandomMovement(){
		// Range(0, 10) gives 0 to 9. Values 0 to 5 give PlaneRotate, six times in ten, and 6 to 9
		// give one of four other patterns, once in ten each.
		int rand = UnityEngine.Random.Range(0, 10);
		switch (rand) {
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			return MovementType.PlaneRotate;
		case 6:
			return MovementType.LeftRight;
		case 7:
			return MovementType.StraightToLeft;
		case 8:
			return MovementType.UpDown;
		case 9:
			return MovementType.StraightToRight;
		default:
			return MovementType.Straight;
		}
	}
	
	IEnumerator distanceCoroutine(){
		// Only the z gap is compared, so any sideways offset does not delay firing. The
		// straight-to-side patterns also read the currentDistance updated here.
		currentDistance = Mathf.Abs (player.transform.position.z - transform.position.z);
				
		while (currentDistance > fireDistance) {
			yield return new WaitForEndOfFrame();
			currentDistance = Mathf.Abs (player.transform.position.z - transform.position.z);
			yield return Methods._sync(this);
		}
		cannon.planeFire(Movement);
	}

	IEnumerator straightCoroutine(){
		customLookAt ();
		StartCoroutine ("distanceCoroutine");
		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}

	IEnumerator upDownCoroutine(){
		StartCoroutine ("distanceCoroutine");
		customLookAt ();
		// LeanTween swings jetBody's local y between its current height and upDownOffset above,
		// while the parent keeps moving forward, so the body weaves up and down along the path.
		LeanTween.moveLocalY (jetBody, jetBody.transform.localPosition.y + upDownOffset, upDownTime).setLoopPingPong().setEase(LeanTweenType.easeInBack);
		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}

	IEnumerator leftRightCoroutine(){
		StartCoroutine ("distanceCoroutine");
		customLookAt ();
		LeanTween.moveLocalX (jetBody, jetBody.transform.localPosition.x + leftRightOffset, leftRightTime).setLoopPingPong().setEase(LeanTweenType.easeInBack);
		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}

	IEnumerator straightToLeftCoroutine(){
		StartCoroutine ("distanceCoroutine");
		customLookAt ();

		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			// hasRotated limits the bank to one turn per run, and it depends on distanceCoroutine
			// updating currentDistance.
			if(!hasRotated && currentDistance < fireDistance)
			{
				hasRotated=true;
				// LeanTween turns the aircraft to the absolute angles (0, 15, 15) over one second,
				// which sets both its heading and its bank.
				LeanTween.rotate (gameObject, new Vector3(0,15,15), 1);
			}
			yield return Methods._sync(this);
		}
	}

	IEnumerator straightToRightCoroutine(){
		StartCoroutine ("distanceCoroutine");
		customLookAt ();
		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			if(!hasRotated && currentDistance < fireDistance)
			{
				hasRotated=true;
				LeanTween.rotate (gameObject, new Vector3(0,-15,-15), 1);
			}
			yield return Methods._sync(this);
		}
	}
	
	IEnumerator circleCoroutine(){
		customLookAtCopter ();
		// Uses the full 3D distance, unlike the z-only check in distanceCoroutine, so the
		// helicopter's height gap counts toward copterStopDistance.
		currentDistance = Vector3.Distance (player.transform.position, transform.position);
		while (currentDistance > copterStopDistance) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			currentDistance = Vector3.Distance (player.transform.position, transform.position);
			yield return Methods._sync(this);
		}
		cannon.hcFire ();
		// Aims again at the player after the approach, so the orbit starts facing the target.
		customLookAtCopter();
		while (true) {
			yield return new WaitForEndOfFrame();
			// Orbits the player around world up at circleSpeed degrees per second.
			transform.RotateAround(player.transform.position, Vector3.up, circleSpeed * Time.deltaTime);
			yield return Methods._sync(this);
		}
	}

	IEnumerator planeCircleCoroutine(){
		currentDistance = Vector3.Distance (player.transform.position, transform.position);
		// Aims 10 degrees to the side of the player, so the plane approaches off-centre before it
		// starts circling.
		customLookAt (10);
		while (currentDistance > fireDistance) {
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			currentDistance = Vector3.Distance (player.transform.position, transform.position);
			yield return new WaitForEndOfFrame();
			yield return Methods._sync(this);
		}
		cannon.planeFire(Movement);
		// rotationTimer adds up frame time until it reaches spinTime, which startMovement chose
		// between 5 and 8 seconds.
		while (rotationTimer<spinTime) {
			yield return new WaitForEndOfFrame();
			rotationTimer+=Time.deltaTime;
			transform.RotateAround (center.position, axis, -rotationSpeed * Time.deltaTime);
			// Atan2 is taken from the world position, not from the position relative to center.
			// For example, a plane at x 0, z 10 gives 90 degrees and a yaw of -90.
			float rotationAngle = Mathf.Atan2(transform.position.z, transform.position.x) * 180 / Mathf.PI;
			this.transform.localEulerAngles = new Vector3(0,0-rotationAngle,0);
			// The desired point lies radius units from the centre, on the plane's current bearing.
			// MoveTowards limits the pull toward it to radiusSpeed units a second, 0.5 by default.
			desiredPosition = (transform.position - center.position).normalized * radius + center.position;
			transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
			yield return Methods._sync(this);
		}
		cannon.stopFire ();
		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position+=transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}

	void customLookAt(){
		transform.LookAt (player.transform.position);
		// Zeroing pitch and roll leaves only the heading, so the aircraft flies level.
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
	}

	void customLookAt(float offset){
		transform.LookAt (player.transform.position);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y+offset, 0);
	}

	void customLookAtCopter(){
		transform.LookAt (player.transform.position);
		// Keeps the pitch from LookAt, so the helicopter's forward movement also closes any height
		// gap.
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, 0);
	}

	public void resetMovement(){
		rotationTimer = 0;
		hasRotated = false;
		customLookAt ();
		currentDistance = 9999;
		// With copterStopDistance at 9999, a later circleCoroutine approach exits as soon as the
		// helicopter is within 9999 units.
		copterStopDistance = 9999;
	}

	public void resetWrapSettings(){
		rotationTimer = 0;
		hasRotated = false;
		currentDistance = 9999;
		copterStopDistance = 9999;
		// Straight patterns get a new distance watch, so they can fire again after wrapping.
		// PlaneRotate instead restarts its whole routine, and the stop comes first so two copies
		// never run.
		if(Movement != MovementType.Helicopter_Circle && Movement != MovementType.PlaneRotate)
		{
			StartCoroutine("distanceCoroutine");
		}
		if (Movement == MovementType.PlaneRotate) {
			StopCoroutine("planeCircleCoroutine");
			StartCoroutine("planeCircleCoroutine");
		} else {
			customLookAt ();
		}
	}

}
