/*
 * Flies a dragon's parent object in a straight line from startPos to endPos with LeanTween, over
 * and over until its DragonController is dead. After one fixed update, it turns off the Animator,
 * places the object at the start and waits startDelay. It also gives the animation a random speed
 * between 0.8 and 1.0. Each pass then lasts duration plus a random pause. With the defaults of 5 s
 * and a pause of 0–3 s, a pass takes 5–8 s. Update pauses the tween and disables this component
 * once the dragon dies.
 */
using UnityEngine;
using System.Collections;

public class SraightFlyer : MonoBehaviour {

	public Transform startPos;
	public Transform endPos;
	public float duration = 5.0f;
	public float startDelay;
	public float restartDelayMin;
	public float restartDelayMax = 3.0f;
	
	DragonController controller;
	
	IEnumerator Start () {
        yield return new WaitForFixedUpdate();
		GetComponent<Animator>().enabled = false;
		transform.position = startPos.position;
		yield return new WaitForSeconds(startDelay);
		controller = GetComponent<DragonController>();
		controller.anim.speed = Random.Range(0.8f, 1.0f);
		while(!controller.isDead){
			
			LeanTween.move(transform.parent.gameObject, endPos.position, duration);
			yield return new WaitForSeconds(duration+Random.Range(restartDelayMin, restartDelayMax));
			transform.parent.position = startPos.position;
		}
	}
	
	void Update(){
		if(controller!=null && controller.isDead){	
			LeanTween.pause(transform.parent.gameObject);
			StopAllCoroutines();
			enabled = false;
		}
	}
}
