using UnityEngine;
using System.Collections;

public class CivilianPetrol : MonoBehaviour
{

    // Patrolling...
    public float turningStay;			// Ruhe zeit an jedem Punkt....
    public Transform[] points;			// Punkte die der NPC abfahren soll.
    private int destPoint = 0;		// index des nächsten Zielpunktes....
    private NavMeshAgent agent;		// Wichtig damit er auf der Navmesh läuft...
    private Animator Anim;

    private bool EscortingEnemies;

    public float movementSpeed = 0.01f;
    public bool CollideToPlayer;

    // Use this for initialization
    void Start()
    {
        Anim = GetComponent<Animator>();
        // The agent is only enabled after 1 s. Until then `agent` is null and Update does nothing.
        Invoke("startPetrolling", 1.0f);
        // A single point means escort mode: the NPC walks there once and stays.
        EscortingEnemies = points.Length == 1;
    }

    void startPetrolling()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
        GotoNextPoint();
    }

    void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0)
            return;


        // Set the agent to go to the currently selected destination.
        agent.destination = points[destPoint].position;

        int previousPoint = destPoint;
        // Draws again until the index differs from the current one, e.g. with 3 points and current
        // 1, only 0 or 2 is accepted. It never loops with one point.
        while (previousPoint == destPoint && points.Length > 1)
        {
            destPoint = Random.Range(0, points.Length);
        }
    }

    bool isCheckingArrival = true;
    void Update()
    {
        if (points.Length > 0 && isCheckingArrival == true && agent)
        {
            if (agent != null && agent.enabled && agent.remainingDistance < 1.5f)
            {
                Anim.SetFloat("Translate", 0);
                // turn() sets isCheckingArrival to false before its first yield, so the coroutine is started
                // only once per arrival.
                StartCoroutine(turn());
            }
            else
            {
                Anim.SetFloat("Translate", movementSpeed);
            }
        }
    }

    IEnumerator turn()
    {
        if (EscortingEnemies)
        {
            // isCheckingArrival stays false, so Update stops driving the NPC for good.
            isCheckingArrival = false;
            yield break;
        }


        isCheckingArrival = false;

        yield return new WaitForSeconds(turningStay);
        GotoNextPoint();
        Anim.SetFloat("Translate", movementSpeed / 2);
        // This 1 s delay lets the agent leave the 1.5-unit radius around the old point before
        // arrival is checked again.
        yield return new WaitForSeconds(1.0f);
        isCheckingArrival = true;

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
        {
            CollideToPlayer = true;
        }

    }

    IEnumerable RemainInSight()
    {

        while (true)
        {
            CollideToPlayer = true;
            yield return new WaitForEndOfFrame();
        }


    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
        {
            CollideToPlayer = false;
        }


    }
    /// <summary>
    /// Static, so it is shared by every civilian and the reset below happens at most once.
    /// </summary>
    static bool is_reached_at_destination = false;
    void special_Case()
    {
        if (!is_reached_at_destination && GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().Hints[GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().currentHintnumber].enemiesNeedtokilled == 100)
        {
            is_reached_at_destination = true;
            GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().Hints[GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().currentHintnumber].enemiesNeedtokilled = 0;
        }

    }
}
