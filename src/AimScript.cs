using UnityEngine; using System.Collections;

public class AimScript : MonoBehaviour {
	public float moveSpeed;
	
	private bool isMouseDown;
	private Vector3 curPos;
	private Vector3 prevPos;
	private Vector3 differenceVect;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			isMouseDown = true;
			// A new press starts from where it touches, not from where the last drag ended.
			curPos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			isMouseDown = false;
		}
		if (isMouseDown)
		{
			prevPos = curPos;
			curPos = Input.mousePosition;
			differenceVect = prevPos - curPos;
			Vector3 angle = transform.eulerAngles;
			transform.eulerAngles = new Vector3(angle.x + differenceVect.x, angle.y + differenceVect.y, 0);
		}
	}
}
