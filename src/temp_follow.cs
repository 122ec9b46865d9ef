/*
 * Each late frame, sets the parent to this child's world position minus its local offset.
 */
using UnityEngine;

public class temp_follow : MonoBehaviour {

	void Start () {
	
	}
	
	void LateUpdate () {
		transform.parent.position = transform.position - transform.localPosition;
	}
}
