using UnityEngine;

/// <summary>
/// An office worker who wanders: its NavMeshAgent walks to random points within wanderRadius of
/// where it started. Shot, it dies where it stands.
/// </summary>
public class randoCivillianMovement : MonoBehaviour
{
	public bool is_alive = true;
	public float wanderRadius = 5f;

	private NavMeshAgent agent;
	private Animator anim;
	private Vector3 home;

	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponentInChildren<Animator>();
		home = transform.position;
	}

	void Update()
	{
		if (!is_alive || !agent.enabled)
			return;

		// A new point is chosen once the last one is reached (State 1 is the walk).
		if (!agent.hasPath || agent.remainingDistance <= agent.stoppingDistance)
		{
			agent.SetDestination(home + new Vector3(Random.Range(-wanderRadius, wanderRadius), 0f, Random.Range(-wanderRadius, wanderRadius)));
			anim.SetInteger("State", 1);
		}
	}

	/// <summary>
	/// Stops the agent and plays the death state (State 2).
	/// </summary>
	public void die()
	{
		is_alive = false;
		agent.enabled = false;
		anim.SetInteger("State", 2);
	}
}
