/*
 * On click, changes SmoothFollow's static distance or height by 0.1, chosen by this object's name.
 */
using System;
using UnityEngine;

public class TempCamEventList : MonoBehaviour {
	
	void OnClick () {
		if(name.Equals("decD")) {
			SmoothFollow.distance -= 0.1f;
		}
		else if(name.Equals("incD")) {
			SmoothFollow.distance += 0.1f;
		}
		else if(name.Equals("decH")) {
			SmoothFollow.height -= 0.1f;
		}
		else if(name.Equals("incH")) {
			SmoothFollow.height += 0.1f;
		}
	}
}
