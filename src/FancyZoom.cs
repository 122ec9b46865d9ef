/*
 * Moves the object in local space toward zoomIn or zoomOut with the scroll wheel, and marks both
 * points in the editor.
 */
using UnityEngine;

public class FancyZoom : MonoBehaviour {
	public bool invert=false;
	public Vector3 zoomIn;
	public Vector3 zoomOut;
	public float sensitivity = 1.0f;
	
	void Update () {
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		// The step is sensitivity squared times |scroll|: sensitivity 2 and scroll 0.1 give 0.4
		// units; zero scroll targets the current position.
		transform.localPosition=Vector3.MoveTowards(transform.localPosition, scroll != 0 ? scroll>0 ?  zoomIn : zoomOut : transform.localPosition, sensitivity*Mathf.Abs(scroll)*sensitivity);
	}

	void OnDrawGizmosSelected(){
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(transform.parent.TransformPoint(zoomIn), .1f);
		Gizmos.DrawSphere(transform.parent.TransformPoint(zoomOut), .1f);
		
		Gizmos.DrawLine(transform.parent.TransformPoint(zoomIn), transform.parent.TransformPoint(zoomOut));
	
	}
}
