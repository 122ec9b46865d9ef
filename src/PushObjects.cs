/*
 * Lets the player push or pull this object while standing in its trigger with the matching flag in
 * Constants set. Either action plays the sound and frees the Rigidbody, apart from vertical
 * position and rotation, for 2 s. FreezeObject then locks the body again, restores the trigger and
 * allows the next move.
 */
using UnityEngine;

public class PushObjects : MonoBehaviour {
	private AudioSource pull_push_sound;    

	private float pull_thrust=10f;
	bool canMove=true;
	// Use this for initialization
	void Start () {
		pull_push_sound=GameObject.FindGameObjectWithTag("PullPushSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerStay(Collider col){
        
		// canMove blocks repeats until FreezeObject re-arms it.
		if(col.gameObject.tag == Constants.TANK3D_TAG_PLAYER && Constants.PushButtonPressed && canMove){
			pull_push_sound.Play();
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
            // A push makes the collider solid and relies on contact with the player, while a pull
            // keeps the trigger and applies an impulse instead.
            gameObject.collider.isTrigger = false;
            canMove=false;
            Invoke("FreezeObject", 2f);
            
        }
		else if(col.gameObject.tag == Constants.TANK3D_TAG_PLAYER && Constants.PullButtonPressed && canMove){
			pull_push_sound.Play();
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            gameObject.GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
			// The impulse is the offset to the player times 10, so it grows with distance. A
			// player 1.5 units away gives an impulse of 15.
			gameObject.GetComponent<Rigidbody>().AddForce((col.gameObject.transform.position - gameObject.transform.position)*pull_thrust,ForceMode.Impulse);
            canMove = false;
            Invoke("FreezeObject", 2f);
		}
	}

    void FreezeObject()
    {
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        gameObject.collider.isTrigger = true;
        canMove = true;
    }
}
