/*
 * Each LateUpdate, sphere-casts 150 units along this object's forward axis. When the cast hits an
 * enemy-tagged object, it places AimSprite at that object's screen position and records the object
 * in a static field, which getTargettedShip returns to any caller.
 */
using UnityEngine;

public class TurretAimScript : MonoBehaviour {
	private float targetRetireTime;
	private Camera MainCameraObject;
	private Vector3 screenPos;
	
	public GameObject AimSprite;
	public bool isTargeted;
	private float resetTime = 0.2f;
	private static GameObject targetShip;

	// Use this for initialization
	void Start () {
		targetRetireTime = 0f;
		isTargeted = false;
		MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}

	void LateUpdate () {
		// Each hit sets the timer back to zero, so the marker stays on the last target for 0.2 s
		// after the cast stops finding one.
		targetRetireTime += 1f * Time.deltaTime;
		RaycastHit hit;
		Vector3 forward = gameObject.transform.TransformDirection(Vector3.forward);
		

		Debug.DrawRay(gameObject.transform.position, forward*150);
		if(Physics.SphereCast(gameObject.transform.position, 5, forward, out hit, 150f)) {
			if(hit.collider.gameObject.CompareTag("EnemyTank") || hit.collider.gameObject.CompareTag(Constants.TANK3D_TAG_SAM ) || hit.collider.gameObject.CompareTag("LandTurret")) {
				screenPos = MainCameraObject.WorldToScreenPoint(hit.collider.gameObject.transform.position);
				targetRetireTime = 0f;
				isTargeted = true;
				targetShip = hit.collider.gameObject;
				
			}
		}
		if(targetRetireTime > resetTime) {
			targetRetireTime = 0f;
			isTargeted = false;
		}
		
		//the target is within the visible area
		if(isTargeted) {
			AimSprite.transform.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
		}
		//the target is not visible	
		else {
			// With no target, the marker is moved to x -200 and the shared target is cleared.
			AimSprite.transform.localPosition = new Vector3(-200, 0, 0);
			targetShip = null;
		}
	}
	
	public static GameObject getTargettedShip() {
		return targetShip;
	}
}
