/*
 * Drives a NavMeshAgent that chases the player. Start waits for the end of the first frame, stops
 * collisions between this object's solid colliders and the player's enabled colliders, enables the
 * agent and, when is_follow_player is set, targets the player. Update keeps sending the agent to
 * the target and stops the walk animation within 0.8 units. The player entering a trigger can also
 * become the target when CollideAndFollow is set, and touching smoke starts a delayed cough.
 */
using UnityEngine;
using System.Collections;

public class follow_player : MonoBehaviour {
	public NavMeshAgent agent;
    public bool is_follow_player;
    Transform target;
    Animator animator;
    public bool CollideAndFollow;
	// Use this for initialization
	IEnumerator Start () {

        // Start is a coroutine, so this delays the collider setup and agent enabling until the end
        // of the first frame.
        yield return new WaitForEndOfFrame();
        Collider[] bxs = this.GetComponents<Collider>();
        Collider[] Pcols = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponents<Collider>();
        
        foreach(Collider col in Pcols)
        {
            foreach(Collider bx in bxs)
            {
                // Trigger colliders are skipped, so they still report the player and smoke to
                // OnTriggerEnter.
                if(!bx.isTrigger)
                {
                    if(col.enabled && bx.enabled)
                    Physics.IgnoreCollision(col, bx);
                   
                }
            }
        }
        agent.enabled = true;
        if (is_follow_player)
        {
            target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform;
           
        }

        animator = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (target != null)
        {
            agent.destination = target.position;
            var dist = agent.remainingDistance;
            if (agent.remainingDistance < 0.8f)
            {

                animator.SetBool("is_walking", false);
                // Speed 0 holds the agent in place while its destination keeps updating each
                // frame.
                agent.speed = 0;
            }
            else
            {
                animator.SetBool("is_walking", true);
                agent.speed = 2f;
            }
        }
       
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == Constants.TANK3D_TAG_PLAYER && CollideAndFollow)
            target = other.transform;

        if (other.tag == "Smoke")
        {
            StartCoroutine(StartCoughing());


        }
    }
    IEnumerator StartCoughing()
    {
        yield return new WaitForSeconds(2.0f);
        animator = this.GetComponent<Animator>();
        animator.SetTrigger("isCoughing");
    }
    
}
