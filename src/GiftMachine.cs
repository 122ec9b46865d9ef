/*
 * Runs a scripted lever pull when the player enters the trigger. The player's own controls are
 * switched off and its NavMeshAgent walks it to dest. When Update sees the agent within 0.2 of its
 * destination, StopPlayer disables the agent and this trigger and plays the pull animation.
 * MoveLever then restores control, swings the lever and starts the conveyor belt. Player, Agent,
 * PlayerAnim and col are set only in OnTriggerEnter, so Update and the coroutines rely on it
 * having run first.
 */
using UnityEngine;
using System.Collections;

public class GiftMachine : MonoBehaviour {
    public GameObject face;
    private GameObject Girl;
    private bool isWalkingToDest;
    public GameObject dest;
    private GameObject Player;
    private NavMeshAgent Agent;
    private Animator PlayerAnim;
    public GameObject lever;
    public ConverBeltGift converBelt;
    private Collider col;
	// Use this for initialization
	void Start () {
        Girl = face;
	}
	
	// Update is called once per frame
	void Update () {        
        // isWalkingToDest keeps StopPlayer from starting twice. StopPlayer clears it first. A pending
        // path has no remaining distance yet.
        if (Agent && Agent.isActiveAndEnabled && !Agent.pathPending && Agent.remainingDistance < 0.2f && isWalkingToDest)
        {
            StartCoroutine(StopPlayer());
            PlayerAnim.SetFloat("Translate", 0.2f);
            Player.transform.LookAt(Girl.transform);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == Constants.TANK3D_TAG_PLAYER)
        {
            Player = other.gameObject;
            Agent = Player.GetComponent<NavMeshAgent>();
            PlayerAnim = other.GetComponent<Animator>();
            PlayerAnim.SetFloat("Translate", 2.69f);
            isWalkingToDest = true;
            Player.transform.LookAt(dest.transform);
            StartCoroutine(turn(dest,0.2f));
            // The player's controller and movement script stay off while the agent drives the
            // player; MoveLever turns both back on.
            other.GetComponent<CharacterController>().enabled = false;
            other.GetComponent<Controller3DExample>().enabled = false;
            Agent.SetDestination(dest.transform.position);
            col = other;
        }
    }

    IEnumerator turn(GameObject lookat, float time_)
    {
        float time = 0;
        while (time < time_)
        {
            // time rises by time_ * deltaTime each frame, so it reaches time_ after about one
            // second whatever time_ is. With 0.2, each frame also moves the rotation 0.2 *
            // deltaTime of the way toward dest's rotation.
            time += time_ * Time.deltaTime;
            Player.transform.rotation = Quaternion.Lerp(Player.transform.rotation, lookat.transform.rotation, time_ * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator StopPlayer()
    {
        isWalkingToDest = false;
        Agent.enabled = false;
        // Turning off this object's BoxCollider stops OnTriggerEnter from starting the whole
        // sequence again.
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        Player.GetComponent<AttackAnimationEventReciever>().PlayerLeverPullAnim();
        StartCoroutine(MoveLever());
    }

    IEnumerator MoveLever()
    {
        yield return new WaitForSeconds(1.6f);
        Player.GetComponent<AttackAnimationEventReciever>().DisableLeverAnim();
        // Control is handed back before the lever swings, so the player can move while the belt
        // starts.
        col.GetComponent<NavMeshAgent>().enabled = true;
        col.GetComponent<CharacterController>().enabled = true;
        col.GetComponent<Controller3DExample>().enabled = true;
        // Five frames, each closing 1/(5-i) of the gap toward -70, so the lever ends at -70.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForEndOfFrame();
            Vector3 rot = lever.transform.eulerAngles;
            rot = new Vector3(rot.x, rot.y, Mathf.LerpAngle(rot.z, -70, 1f / (5 - i)));
            lever.transform.eulerAngles = rot;
        }
        converBelt.StartGiftMachine();
    }
}
