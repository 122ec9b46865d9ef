/*
 * Sends an object to a preset local position and rotation after a wrench hits it. The first hit
 * plays the shared spanner sound, and two seconds later MoveFlush tweens it there over one second.
 */
using UnityEngine;

public class ToiletDisassamble : MonoBehaviour {
	public Vector3 final_Position;
	public Vector3 final_Rotation;

	private AudioSource SpannerSound;
	private bool firsttime = true;
	// Use this for initialization
	void Start () {
		SpannerSound = GameObject.FindGameObjectWithTag("SpannerSound").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter (Collision col) {
		if ((col.collider.gameObject.tag == Constants.TANK3D_TAG_Wrench) && firsttime) {
			SpannerSound.Play ();
			firsttime = false;
			// Invoke finds MoveFlush by its name, so renaming the method breaks the delay.
			Invoke ("MoveFlush", 2.0f);
		}
	}

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == Constants.TANK3D_TAG_PLAYER) {
		}
	}

	void MoveFlush () {
		LeanTween.moveLocal (gameObject, final_Position, 1.0f);
		LeanTween.rotateLocal (gameObject, final_Rotation, 1.0f);
	}
}
