/*
 * When the player tank enters this trigger, makes either the hammer button or the key button
 * blink, chosen by is_hammer.
 */
using UnityEngine;

public class StartKeyBlinking : MonoBehaviour {

	public bool is_hammer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
		void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
		if (is_hammer) {
				// The button is looked up by tag on every entry, and nothing happens if it is not
				// found or inactive.
				GameObject hammerButton = GameObject.FindGameObjectWithTag ("hammerBtn");
				if ((other.tag == Constants.TANK3D_TAG_PLAYER) && (hammerButton) && (hammerButton.activeSelf)) {
						hammerButton.GetComponent<KeyBlinking> ().makeItBlink ();
				}
		} else {
				GameObject keyButton = GameObject.FindGameObjectWithTag ("KeyToOpen");

				if ((other.tag == Constants.TANK3D_TAG_PLAYER) && (keyButton) && (keyButton.activeSelf)) {
						keyButton.GetComponent<KeyBlinking> ().makeItBlink ();
				}
		}
	}
}
