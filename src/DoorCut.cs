using UnityEngine;
using System.Collections;

public class DoorCut : MonoBehaviour {
	private GameObject Effect;
	private AudioSource FileCutSound;
	private bool is_sound_played = false;
	
	// Use this for initialization
	void Start () {
		Effect = (GameObject)Resources.Load("particleEffects/Fire_01", typeof(GameObject));
		FileCutSound = GameObject.FindGameObjectWithTag("FileCutSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision col) {
		if(col.collider.gameObject.tag == Constants.TANK3D_TAG_File)
        {
            // A smoke effect spawns at the first contact point on every File hit.
            GameObject smokeEffect = (GameObject)GameObject.Instantiate(Effect);
            smokeEffect.transform.position = col.contacts[0].point;

            // Sound and the FileCutRemains decrement happen once per door, on the hit that finds
            // the hinge; the flag covers further hits in that frame.
            if (!is_sound_played && this.gameObject.GetComponent<HingeJoint>())
            {
                FileCutSound.Play();
                is_sound_played = true;
                Constants.FileCutRemains--;
            }

            

            // Only the first cut finds the hinge; the door's constraints are released 2 seconds
            // later.
            if (this.gameObject.GetComponent<HingeJoint>())
            {
                Destroy(this.gameObject.GetComponent<HingeJoint>());
                StartCoroutine(unFreezeAllConstrains(col.gameObject));
            }
        }
	}
	
	IEnumerator unFreezeAllConstrains(GameObject File){
		yield return new WaitForSeconds(2f);
		this.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        is_sound_played = false;
	}
}
