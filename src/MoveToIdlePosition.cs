using UnityEngine;

/// <summary>
/// Switched on for a bribed guard whose agent is sent to an idle spot: when the guard gets there it
/// stands idle ("Translate" 0) and this switches itself off.
/// </summary>
public class MoveToIdlePosition : MonoBehaviour
{
	private NavMeshAgent agent;

	void OnEnable()
	{
		agent = GetComponent<NavMeshAgent>();
	}

	void Update()
	{
		if (!agent.pathPending && agent.remainingDistance <= agent.stoppingDistance)
		{
			GetComponent<Animator>().SetFloat("Translate", 0f);
			enabled = false;
		}
	}
}
