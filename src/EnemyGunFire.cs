/*
 * Plays an attack animation on this enemy's Animator and casts a 60-unit ray from GunPos along its
 * forward axis. A hit draws a debug line to the contact point. A short coroutine shows the Muzzle
 * object briefly. OnEnable caches an EnemyShooting component from the hierarchy.
 */
using UnityEngine;
using System.Collections;

public class EnemyGunFire : MonoBehaviour
{

    public GameObject Gun;
    public GameObject GunPos;
    public GameObject GunButton;
    public GameObject Muzzle;
    AudioSource gunfiresound;

    EnemyShooting enemy_shoot;
    // Use this for initialization
    void Start()
    {
    }
    void OnEnable()
    {

        // GetComponentsInChildren also searches this object itself, and indexing [0] throws if no
        // EnemyShooting exists.
        enemy_shoot = gameObject.GetComponentsInChildren<EnemyShooting>()[0];
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void OnGunFired(float damage)
    {
        gameObject.GetComponent<Animator>().SetTrigger("TriggerAttack2");
        RaycastHit hit;
        // Only a hit within 60 units produces a line, drawn from the gun position to the contact
        // point and visible in the Scene view.
        if (Physics.Raycast(GunPos.transform.position, GunPos.transform.forward, out hit, 60.0f))
        {
            Debug.DrawLine(GunPos.transform.position, hit.point);

        }
    }


    IEnumerator animatemuzzle()
    {


        Muzzle.SetActive(true);
        // Keeps the muzzle flash visible for 0.1 seconds of scaled time before hiding it.
        yield return new WaitForSeconds(0.1f);
        Muzzle.SetActive(false);



    }

}
