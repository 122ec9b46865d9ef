using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LeadMeToRightDestination : MonoBehaviour {
	
	GameObject Girl;
	bool isWalkingToDest;
	public GameObject dest;
	GameObject Player;
	NavMeshAgent Agent;
	Animator PlayerAnim;
	// Use this for initialization
	void Start () {
		Girl = transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Agent stays null until the player enters. isWalkingToDest limits the stop to once, because
		// StopPlayer clears it immediately. A pending path has no remaining distance yet.
		if (Agent && Agent.isActiveAndEnabled && !Agent.pathPending && Agent.remainingDistance < 0.2f && isWalkingToDest == true)
		{
			StartCoroutine(StopPlayer());
			PlayerAnim.SetFloat("Translate",0.2f);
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
			PlayerAnim.SetFloat("Translate",2.69f);
			isWalkingToDest = true;
			Player.transform.LookAt(dest.transform);
			// time grows by 0.2·deltaTime up to 0.2, so the turn lasts about one second.
			StartCoroutine(turn(dest,0.2f));
			// Both are disabled so that only the NavMeshAgent moves the player.
			other.GetComponent<CharacterController>().enabled = false;
			other.GetComponent<Controller3DExample>().enabled = false;
			Agent.SetDestination(dest.transform.position);
		}
	}

	IEnumerator turn(GameObject lookat , float time_)
	{
		float time = 0f;
		while (time < time_)
		{
			time += time_ * Time.deltaTime;
			Player.transform.rotation = Quaternion.Lerp(Player.transform.rotation,lookat.transform.rotation,time_ * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
	}


	IEnumerator StopPlayer()
	{
		isWalkingToDest = false;
		Agent.enabled = false;
		// Disabled so that re-entering cannot restart the walk.
		this.GetComponent<BoxCollider>().enabled = false;
		yield return new WaitForSeconds(0.2f);
		Player.GetComponent<AttackAnimationEventReciever>().TimeToPickGirl();
	}
}
