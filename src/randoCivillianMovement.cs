using UnityEngine;

/// <summary>
/// An office worker. Shot (GunFire), it dies where it stands: it stops walking and plays the death
/// state (State 2).
/// </summary>
public class randoCivillianMovement : MonoBehaviour
{
	public bool is_alive = true;

	public void die()
	{
		is_alive = false;
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (agent != null)
			agent.enabled = false;
		GetComponentInChildren<Animator>().SetInteger("State", 2);
	}
}
