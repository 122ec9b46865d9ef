/*
 * Turns the workshop model about its y axis as the player drags, ignoring drags while the game is
 * paused or after disableTouchHandler, which also hides the workshop camera.
 */
using UnityEngine;

public class WorkshopTouchHandler : MonoBehaviour {

	bool isMovementDisabled = false;

	public DragRecognizer drag;

	float tempX, tempY, rotationX;

	public GameObject workShopCam;

	float currentSensitivity = 7f;

	void Start ()
	{
		
	}
	
	void Update ()
	{	
		
	}

	void OnDrag (DragGesture gesture)
	{
		if(Methods.isPaused())
			return;
		if(isMovementDisabled)
			return;
		// Rotation accumulates in rotationX; e.g. a DeltaMove.x of 10 at 0.02 s per frame adds
		// 10*0.02*7 = 1.4 degrees.
		tempX = gesture.DeltaMove.x * (Time.deltaTime * currentSensitivity);
	
		rotationX = rotationX + tempX;
		Vector3 tempVec;
		tempVec = new Vector3 (transform.eulerAngles.x,rotationX,0);
		transform.localEulerAngles = tempVec;

	}

	void OnEnable()
	{
		drag.OnGesture += OnDrag;
	}
	
	void OnDisable()
	{
		drag.OnGesture -= OnDrag;
	}

	public void enableTouchHandler()
	{
		isMovementDisabled = false;
		workShopCam.SetActive(true);
	}

	public void disableTouchHandler()
	{
		isMovementDisabled = true;
		workShopCam.SetActive(false);
	}
}
