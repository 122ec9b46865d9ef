/*
 * Attaches the object that holds the parent NavMeshAgent to a point on the player, and drives the
 * player's animator. Start must run first: it finds the player by tag and caches the GameObject of
 * its Chest child as Wrist, which MakeMeChild then uses as the new parent.
 */
using UnityEngine;
using System.Collections;

public class Communicator : MonoBehaviour 
{

    public GameObject Player;
    private GameObject Wrist;
    private bool true_false;
    private GameObject Girl;
    public Vector3[] PosRotSiz;
    public float TimeToLift = 1.0f;

	// Use this for initialization
	void Start () 
    {
        Player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
        Wrist = Player.GetComponentInChildren<Chest>().gameObject;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    IEnumerator TimerToStop()
    {
        yield return new WaitForSeconds(TimeToLift);
        true_false = false;
    }

    void PickMeUP()
    {
        Animator anim = Player.GetComponent<Animator>();
        anim.SetTrigger("StandUp");
    }

    void MakeMeChild()
    { 
        NavMeshAgent nav_mesh = GetComponentInParent<NavMeshAgent>();
        Girl = nav_mesh.gameObject;
        // Turning off the agent and the box colliders stops the object steering and colliding
        // while it rides on Wrist.
        nav_mesh.enabled = false;
        BoxCollider[] boxcols = Girl.GetComponents<BoxCollider>();
        foreach (BoxCollider col in boxcols)
            col.enabled = false;
        Girl.transform.SetParent(Wrist.transform);
        // PosRotSiz needs at least two entries: [0] is the local position and [1] is the local
        // Euler rotation in degrees.
        Girl.transform.localPosition = PosRotSiz[0];
        Girl.transform.localRotation = Quaternion.Euler(PosRotSiz[1]);
               
    }
}
