using UnityEngine;

public class boatFollow : MonoBehaviour 
{
	public Transform target;
	private NavMeshAgent agent;
	// Use this for initialization
	void Start () 
	{
		agent=GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Sets the destination every frame so the agent keeps tracking a moving target.
		agent.SetDestination (target.position);
	}
}
