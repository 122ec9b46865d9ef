/*
 * Each LateUpdate, shows SmoothFollow's static height and distance on two labels rounded to one
 * decimal, e.g. 2.34 becomes 2.3.
 */
using UnityEngine;

public class tmpCamControl : MonoBehaviour {
	public GameObject heightLabel;
	public GameObject distanceLabel;
	
	void LateUpdate () {
		heightLabel.GetComponent<UILabel>().text = "height: " + Mathf.Round(SmoothFollow.height * 10f)/10f;
		distanceLabel.GetComponent<UILabel>().text = "dist: " + Mathf.Round(SmoothFollow.distance * 10f)/10f;
	}
}
