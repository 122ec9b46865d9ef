using UnityEngine;
using System.Collections;

/// <summary>
/// Slides the gift toward target. Each pass waits for the end of the frame, moves once and then
/// starts a new copy of itself, so a step happens every frame.
/// </summary>
public class MoveGifts : MonoBehaviour {
	public GameObject target;
	float distance; 
	// Use this for initialization
	void Start () {
		StartCoroutine(MoveGift ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public IEnumerator MoveGift()
	{
		yield return new WaitForEndOfFrame();
		distance = Vector3.Distance(transform.position, target.transform.position);
		// The fraction times the distance is 0.3 * deltaTime, so the gift moves at a steady 0.3
		// units a second. For example, at a distance of 3 and 60 fps, the fraction is about 0.0017
		// and the step is 0.005 units.
		transform.position = Vector3.Lerp (transform.position, target.transform.position, 0.3f/distance*Time.deltaTime);
		StartCoroutine(MoveGift ());
	}
}
