/*
 * Runs a short-lived explosion: the clip plays once, the CapsuleCollider switches off after 0.1 s,
 * and the object deactivates after 5 s. During the collider window, enemies hit take 5000 damage
 * with the configured DeathType. Objects tagged Vault get their Rigidbody constraints freed,
 * receive a sideways push and spawn DoorExplosion above them.
 */
using UnityEngine;
using System.Collections;

public class ExplosionScript : MonoBehaviour {
    public GameObject DoorExplosion;
    public AudioClip ExplosionSound;
    public int DeathType;

    // Use this for initialization
    void Start() {
        // This 0.1-second window is the only time OnCollisionEnter can fire. DestroyNow disables
        // the collider rather than destroying the object.
        Invoke("DestroyNow", 0.1f);
        Invoke("DisableEffect", 5f);
        playSound(ExplosionSound);
    }

    // Update is called once per frame
    void Update() {

    }

    void playSound(AudioClip sound)
    {
        GetComponent<AudioSource>().PlayOneShot(sound);
    }

    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag.Equals(Constants.TANK3D_TAG_ENEMY))
        {
            collision.gameObject.GetComponent<HealthController>().getHitWithDamage(5000,DeathType,true);
        }
        else if (collision.gameObject.tag.Equals("Vault"))
        {
            StartCoroutine(addForce(collision));
            // Spawned unrotated at the vault's position, raised 0.5 on Y.
            GameObject SmokesInBuilding = (GameObject)Instantiate(DoorExplosion, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);

        }
    }

    IEnumerator addForce(Collision col) {
        // Count starts at 1, so the body runs once and the coroutine ends after a one-second wait.
        int Count = 1;
        while (Count > 0)
        {
            if (col.gameObject.GetComponent<Rigidbody>() != null)
            {
                col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                // With the default ForceMode.Force, this pushes -100 along world X for a single
                // physics step.
                col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-100, 0, 0));
            }
            Count--;
            yield return new WaitForSeconds(1f);
        }
    }

    void DestroyNow()
    {
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
    }

    void DisableEffect()
    {
        gameObject.SetActive(false);
    }


}
