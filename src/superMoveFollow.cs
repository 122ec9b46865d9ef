/*
 * Walks this character's nav agent toward target while startFollow is set. It plays the hold sound
 * once, only when no other enemy sound is flagged. On arrival it adds itself to a shared tally and
 * stops following.
 */
using UnityEngine;

public class superMoveFollow : MonoBehaviour {
	public Transform target;
	NavMeshAgent agent;
	Animator anim; 
	int waitInc;
	public bool startFollow=false;
	public AudioClip holdSound;
	bool onceplayed=false;
	// Use this for initialization
	void Start () {
		agent = gameObject.GetComponent<NavMeshAgent>();
		anim = gameObject.GetComponent<Animator>(); 

	}
	void soundDelay(){
		Constants.enemySound = false;
	}
	// Update is called once per frame
	void Update () {
		if(startFollow){
			// Constants.enemySound is a shared flag, so only one follower starts its sound at a
			// time; soundDelay clears it two seconds later.
			if(!Constants.enemySound && !onceplayed && holdSound!=null){
				onceplayed=true;
				Constants.enemySound = true;
				audio.PlayOneShot(holdSound);
				Invoke("soundDelay",2.0f);

			}
			waitInc++;
			if(!agent.enabled){
				agent.enabled = true;
				anim.SetFloat("Translate",0.03f);

			}
			agent.destination =target.position;
			// waitInc must exceed 5, so arrival is judged only from the sixth following frame
			// onward.
			if(agent.remainingDistance<=0 && waitInc>5){
				Constants.superMoveEnemyCount++;
				anim.SetFloat("Translate",0.0f);
				startFollow = false;

			}
		}

	}
}
