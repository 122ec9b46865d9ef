/*
 * Spins a rigidbody about y: a constant idle torque each frame, plus torque from horizontal drag
 * once a touch begins on this object's collider.
 */
using UnityEngine;

public class TouchDragRotate : TouchHandler {

	protected Vector3 orignalPosition;
	protected bool isClicked;
	public Rigidbody targetRigidBody;
	float idleRotation = -8;

	void Update(){
        targetRigidBody.AddTorque(new Vector3(0, idleRotation * Time.deltaTime, 0));
	}
	
	protected override void OnTouchStart(Vector3 tapPositon, TouchHandler.ScreenTouchType touchType)
	{
		Ray ray = cam.ScreenPointToRay( tapPositon );
		
		RaycastHit hit;
		if( collider.Raycast( ray, out hit, 100000000f ) )
		{
			orignalPosition = transform.position;
			isClicked = true;
            // Disabling the collider during the drag stops later raycasts from hitting it;
            // OnTouchEnd turns it back on.
            collider.enabled = false;
            
            
		}
	}
	
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, TouchHandler.ScreenTouchType touchType)
	{
        if (isClicked)
        {
            // Dragging right, a positive deltaMove.x, gives negative torque about y.
            targetRigidBody.AddTorque(new Vector3(0,  deltaMove.x * -1,0));
		}
        
	}
	
	protected override void OnTouchEnd(Vector3 tapPosition, float duration, TouchHandler.ScreenTouchType touchType)
	{
        if (isClicked)
        {

            isClicked = false;
            collider.enabled = true;
			
		}
	}
}
