/*
 * Reacts to a file object cutting a fence piece. Each collision with the file spawns a fire
 * particle at the first contact point, and 2 seconds later frees this piece's Rigidbody
 * constraints. The sound and the Constants.FileCutRemains decrement are gated by is_sound_played,
 * which that same coroutine resets. Player presence in the trigger sets the shared
 * Constants.InDoorCollider.
 */
using UnityEngine;
using System.Collections;

public class FenceCut : MonoBehaviour {
    public bool is_PlayerCollide;
    GameObject Effect;
    private AudioSource FileCutSound;
    private bool is_sound_played=false;
	// Use this for initialization
	void Start () {
        
        Effect = (GameObject)Resources.Load("particleEffects/Fire_01", typeof(GameObject));
        FileCutSound = GameObject.FindGameObjectWithTag("FileCutSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerStay(Collider col)
    {
        // is_PlayerCollide is never cleared in this class, so this runs only for the first
        // qualifying stay.
        if(!is_PlayerCollide)
        if (col.gameObject.tag == Constants.TANK3D_TAG_PLAYER)
        {
            is_PlayerCollide = true;
            Constants.InDoorCollider = true;
        }


    }

    void OnCollisionEnter(Collision col)
    {
        if (col.collider.gameObject.tag == Constants.TANK3D_TAG_File)
        {
            GameObject smoke = (GameObject)Instantiate(Effect);
            smoke.transform.position = col.contacts[0].point;
            // Collisions within 2 seconds of the first neither replay the sound nor decrement
            // FileCutRemains again. Each collision still starts another unfreeze coroutine.
            if (!is_sound_played)
            {
                FileCutSound.Play();
                is_sound_played = true;
                Constants.FileCutRemains--;
            }
            
            StartCoroutine(unFreezeAllConstrains(col.gameObject));
        }
    }

    IEnumerator unFreezeAllConstrains(GameObject File)
    {
        yield return new WaitForSeconds(2f);
        this.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        is_sound_played = false;
    }
}
