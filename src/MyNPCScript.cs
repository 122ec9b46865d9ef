/*
 * On a left click, raycasts up to 300 units from the main camera through the cursor and sends the
 * NavMesh agent to the point hit.
 */
using UnityEngine;

public class MyNPCScript : MonoBehaviour {
	private NavMeshAgent agent;
	
	void Start() {
		agent = GetComponent<NavMeshAgent>();
	}
	
	void Update() {
		if ( Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 300.0f)) {
				Debug.Log(hit.point);
				agent.SetDestination(hit.point);
			}
		}
	}
		
}
