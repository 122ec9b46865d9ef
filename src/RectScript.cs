/*
 * Draws a box of width by height at the screen centre. Its label changes when the screen position
 * of cubePos falls inside the box.
 */
using UnityEngine;

public class RectScript : MonoBehaviour {

	Rect aimRect;
	public float width;
	public float height;
	public GameObject cubePos;
	public Vector3 newPos;

	void Start () {
		// The rectangle is computed once, so a later change in screen size does not re-centre it.
		aimRect = new Rect (Screen.width / 2 - width / 2, Screen.height / 2 - height / 2, width, height);
	}

	void OnGUI(){
		Vector3 screenPos = Camera.main.WorldToScreenPoint (cubePos.transform.position);
		// WorldToScreenPoint puts the origin at the bottom left and GUI puts it at the top left,
		// so y is flipped before Contains.
		screenPos.y = Screen.height - screenPos.y;
		if (aimRect.Contains (screenPos))GUI.Box(aimRect,"Box In Rect");
		else GUI.Box(aimRect,"This is a title");
	}
}
