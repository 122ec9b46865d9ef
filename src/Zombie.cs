using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour {
	public NavMeshAgent navAgent;
	public ZombieAnimationHandler animHandler;
	public bool isReached=false;

	void Start () {
		navAgent.destination = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
		animHandler.playAnimation (ZombieAnimationHandler.AnimState.Walk);
	}
	void Update () {
		navAgent.destination = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
		// Both checks use the same 2.0 threshold, so Attack starts once per approach and Walk
		// resumes once the gap exceeds it again.
		if (!isReached && navAgent.remainingDistance <= 2.0f) {
			// Destination Reached
			OnDestinationReached ();
			isReached = true;
		}

		if (isReached && navAgent.remainingDistance > 2.0f) {
			// If going away from them
			isReached = false;
			animHandler.playAnimation (ZombieAnimationHandler.AnimState.Walk);
		} 
	}
	void OnDestinationReached() {
		animHandler.playAnimation (ZombieAnimationHandler.AnimState.Attack);
	}

	public void OnHit() {
		StartCoroutine (HitAnimationWithRecover ());
	}

	/**
	 *	 Hit Animation on Zombies through Collider Hit and Recover
	 */
	IEnumerator HitAnimationWithRecover () {
		// Taken before Hit plays so the zombie returns to Walk or Attack. A second hit within 0.5
		// s leaves the restore to the first.
		ZombieAnimationHandler.AnimState prevAnim = animHandler.currAnim;
		if (prevAnim == ZombieAnimationHandler.AnimState.Hit) yield break;
		animHandler.playAnimation (ZombieAnimationHandler.AnimState.Hit);
		yield return new WaitForSeconds (0.5f);
		animHandler.playAnimation (prevAnim);
	}

}
