/*
 * Reacts to collisions with objects tagged as the file. Each hit spawns a fire effect at the first
 * contact point, and a hit while the sound flag is clear plays the cut sound and decrements
 * Constants.FileCutRemains. If a HingeJoint is still attached, it is removed, and two seconds
 * later the file object is hidden and the flag cleared.
 */
using UnityEngine;
using System.Collections;

public class level1doorcut : MonoBehaviour {
    GameObject Effect;
    AudioSource FileCutSound;
    bool is_sound_played = false;
	// Use this for initialization
	void Start () {
        Effect = (GameObject)Resources.Load("particleEffects/Fire_01", typeof(GameObject));
        FileCutSound = GameObject.FindGameObjectWithTag("FileCutSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
    void Update()
    {
           
    }


            void OnCollisionEnter(Collision col)
    {

        if (col.collider.gameObject.tag == Constants.TANK3D_TAG_File)
        {
               GameObject fireEffect;
                fireEffect = Instantiate(Effect);
                fireEffect.transform.position = col.contacts[0].point;
              
                // The flag allows only one decrement per cut until unFreezeAllConstrains clears
                // it.
                if (!is_sound_played)
                {
                    FileCutSound.Play();
                    is_sound_played = true;
                    Constants.FileCutRemains--;
                }
                if(this.gameObject.GetComponent<HingeJoint>())
                {
                    Destroy(this.gameObject.GetComponent<HingeJoint>());
                    StartCoroutine(unFreezeAllConstrains(col.gameObject));
                }
        }
    }

    IEnumerator unFreezeAllConstrains(GameObject File)
    {
        yield return new WaitForSeconds(2.0f);
        File.SetActive(false);
        is_sound_played = false;
    }
}
