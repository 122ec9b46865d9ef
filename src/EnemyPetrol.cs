/*
 * Walks a NavMeshAgent through a set of patrol points and drives the AIController's Animator
 * "Translate" float while the AI is not alert. Start waits 2 seconds before enabling the agent and
 * heading to the first point. Update then detects arrival and starts turn(), which pauses for
 * turningStay seconds, picks the next point and re-arms arrival checking one second later.
 * Civilians pick a random different point, while others cycle in order. Player trigger contact
 * sets CollideToPlayer.
 */
using UnityEngine;
using System.Collections;

public class EnemyPetrol : MonoBehaviour
{
    public float turningStay;
    public Transform[] points;
    private int destPoint = 0;
    private NavMeshAgent agent;
    private AIController AiController;
    bool checkingArrival = true;
    public bool is_civilian;
    public float movementSpeed = 0.01f;
    bool EscortingEnemies;
    public bool CollideToPlayer;

    // Use this for initialization
    void Start()
    {
        AiController = GetComponent<AIController>();
        // Until this runs, agent is null, so the agent test in Update skips all movement logic.
        Invoke("startPetrolling", 2);
        // With exactly one point, the enemy walks to it and stays there, because turn() then
        // clears checkingArrival without choosing another point.
        if (points.Length == 1)
            EscortingEnemies = true;
        else
            EscortingEnemies = false;

    }

    void startPetrolling()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
        GotoNextPoint();
    }


    /// <summary>
    /// For a non-civilian with 3 points, destPoint goes 0, 1, 2, 0: after setting the destination
    /// to points[2], (2+1)%3 gives 0.
    /// </summary>
    void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0)
            return;

        // Set the agent to go to the currently selected destination.
        agent.destination = points[destPoint].position;
        // Choose the next point in the array as the destination,
        // cycling to the start if necessary.
        if (is_civilian)
        {
            int old = destPoint;
            // Redraws until the index differs from the current one, and the Length > 1 guard keeps
            // a single point from looping forever. The integer Random.Range excludes its upper
            // bound, so 4 points give 0 to 3.
            while (old == destPoint && points.Length > 1)
            {
                destPoint = Random.Range(0, points.Length);
            }
        }
        else
            destPoint = (destPoint + 1) % points.Length;
    }

    /// <summary>
    /// Static, so one value is shared by every EnemyPetrol; once special_Case sets it, no instance
    /// repeats that step.
    /// </summary>
    private static bool is_reached_at_destination = false;
    void Update()
    {
        // While the AI is alert, this block leaves the Translate float untouched.
        if (points.Length > 0 && checkingArrival && !AiController.isAlert && agent)
        {
            // Within 0.2 units the walk blend drops to 0 and turn() starts. turn() clears checkingArrival
            // before its first wait, so it starts only once per arrival.
            if (agent != null && agent.enabled && agent.remainingDistance < 0.2f)
            {
                AiController.Anim.SetFloat("Translate", 0f);
                StartCoroutine(turn());

            }
            else
            {
                // Reapplied every frame while the agent is still travelling.
                AiController.Anim.SetFloat("Translate", movementSpeed);
            }

        }
    }
    IEnumerator turn()
    {
        if (EscortingEnemies)
        { checkingArrival = false; yield break; }
        checkingArrival = false;
        yield return new WaitForSeconds(turningStay);
        GotoNextPoint();
        // Walks at half speed toward the new point. Arrival is not tested again until the agent
        // has had one more second to move off the point just reached.
        AiController.Anim.SetFloat("Translate", movementSpeed / 2);
        yield return new WaitForSeconds(1f);
        checkingArrival = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
        {

            if (!is_civilian)
            {
                // Disables only this object's trigger colliders, so a non-civilian keeps
                // CollideToPlayer true, since no later exit clears it.
                Collider[] col = gameObject.GetComponents<Collider>();
                foreach (Collider c in col)
                {
                    if (c.isTrigger)
                        c.enabled = false;
                }
                CollideToPlayer = true;

            }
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

            // Only civilians clear the flag on exit.
            if (is_civilian)
            {
                CollideToPlayer = false;

            }
        }
    }


    /// <summary>
    /// When the current hint's enemiesNeedtokilled equals 100, sets it to 0 once, guarded by the
    /// static flag.
    /// </summary>
    void special_Case()
    {
        if (!is_reached_at_destination)
            if (GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().Hints[GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().currentHintnumber].enemiesNeedtokilled == 100)
            {


                is_reached_at_destination = true;
                GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().Hints[GameObject.FindGameObjectWithTag("HintSerializer").GetComponent<HintsSerialActivation>().currentHintnumber].enemiesNeedtokilled = 0;
            }
    }
}
