/*
 * Each frame, sets the NavMeshAgent's destination to the target's current position.
 */
using UnityEngine;

public class AI : MonoBehaviour 
{
    public Transform target;
    public NavMeshAgent self;
    void Start()
    {
    }

    void Update()
    {
        self.destination = target.transform.position;
    }

}   // end of main class
