/*
 * ButtonDown raises the shared Constants.ZoomControllerPressed flag; the public fields hold a
 * MouseLook reference and rotation limits.
 */
using UnityEngine;

public class ScopeZoomScript : MonoBehaviour {
	public MouseLook look;
	public float topZRot = 60;
	public float lowZRot;
	public float rotTol = 1f;


	void ButtonUp(){
	}

	void ButtonDown(){
		Constants.ZoomControllerPressed = true;
	}

	public void UpdateZoomLevel(){
	}
}
