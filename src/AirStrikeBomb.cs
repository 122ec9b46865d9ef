/*
 * Drops a pooled bomb straight down until it is level with the player's height, then hides its
 * mesh, turns on the explosion particles and their collider, and returns itself to the pool after
 * RECYCLE_TIME seconds. dropBomb is the entry point, and it first undoes what playExplosion
 * changed, so a recycled bomb starts clean.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour {
	private const float RECYCLE_TIME=1.5f;
	public ParticleEmitter particles;
	float playerY;
	float diff;
	float speed = 30;
	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void onSpawn(){
		renderer.enabled = true;
		particles.emit = false;
		particles.collider.enabled = false;
	}
	
	public void dropBomb(float pY){
		onSpawn ();
		playerY = pY;
		StartCoroutine ("drop");
	}
	
	IEnumerator drop(){
		while (true) {
			yield return new WaitForEndOfFrame();
			// Only the vertical gap counts. At 60 frames per second the bomb falls 0.5 units a
			// frame, so the 0.5 window on each side is not skipped.
			diff = Mathf.Abs(transform.position.y-playerY);
			transform.Translate(0,-(speed*Time.deltaTime),0);
			if(diff<=0.5f)
			{
				StopCoroutine ("drop");
				playExplosion();
			}
			yield return Methods._sync(this);
		}
	}
	
	void playExplosion(){
		Methods.playSound (audio);
		renderer.enabled = false;
		particles.collider.enabled = true;
		particles.emit = true;
		StartCoroutine ("recycleBomb");
	}
	
	IEnumerator recycleBomb(){
		yield return new WaitForSeconds (RECYCLE_TIME);
		this.Recycle ();
	}
}
