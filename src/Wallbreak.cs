/*
 * Lets a wall take hammer or rod hits. Each hit plays the shared break sound, spawns a hammer
 * particle effect at the contact point and lowers the strength, which starts at 3.
 */
using UnityEngine;

public class Wallbreak : MonoBehaviour {

	GameObject Effect;
	private AudioSource wall_break_sound;
	float Wall_Strenght = 3;
	// Use this for initialization
	void Start () {
		wall_break_sound = GameObject.FindGameObjectWithTag ("WallBreakSound").GetComponent<AudioSource> ();
		gameObject.GetComponent<Rigidbody> ().inertiaTensor = new Vector3 (1, 1, 1);
		Effect = (GameObject)Resources.Load("particleEffects/HammerEffect", typeof(GameObject));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {
	}
	void OnCollisionEnter (Collision col)
	{
		// The check comes before the decrement, so the wall becomes non-kinematic only on a
		// collision after the third hit, not on the third hit itself.
		if (Wall_Strenght <= 0) {
			gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			gameObject.GetComponent<Wallbreak> ().enabled = false;
		}
		if (col.collider.gameObject.tag == Constants.TANK3D_TAG_HAMMER || col.collider.gameObject.tag == Constants.TANK3D_TAG_ROD) {
			wall_break_sound.Play ();
			GameObject hit = (GameObject)Instantiate (Effect);
			hit.transform.position = col.contacts [0].point;
			Wall_Strenght--;
		}
	}
}
