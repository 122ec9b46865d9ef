/*
 * Drives a companion character that walks with the player on escape levels and can be killed by
 * repeated hazard contact. Start finds the player-tagged object and, on escape levels, makes it
 * the NavMeshAgent's target. Update then steers, animates and turns the character toward that
 * target. A looping coroutine polls the static Constants.family_die flag, which OnTriggerEnter
 * sets, and counts down remaining hits until it plays the death sequence and calls the HUD's game
 * over. Reaching the escape checkpoint switches the target to safeArea and reports level
 * completion to the HUD.
 */
using UnityEngine;
using System.Collections;

public class Civilian : MonoBehaviour {
	
	public NavMeshAgent self;
	public bool isEscapeLevel = false;
	
	public GameObject cam;
	
	private Transform target;
	private Transform tempTarget;
	private bool firsttime = true;
	
	public Animator anim;
	public GameObject safeArea;
	private bool checkPointReached;
	public bool ismovingPartnerLevel;
	
	private bool isAlive=true;
	
	public bool isKeyLevel;
	/// <summary>
	/// Hits left before death. With the starting value of 4, four flagged frames bring it to 0 and
	/// the fifth kills the character.
	/// </summary>
	private int die_count;
	
	
	
	// Use this for initialization
	IEnumerator Start () {
		// The player lookup waits for the end of the first frame rather than running at once.
		yield return new WaitForEndOfFrame();
		// The player carries Constants.TANK3D_TAG_PLAYER ("PlayerTank" was the tank game's tag).
		tempTarget =GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform;
		
		self.enabled = true;
		if(isEscapeLevel)
		{
			target = tempTarget;
		}
		die_count = 4;
		StartCoroutine(family_death());
	}
	
	
	
	// Update is called once per frame
	void Update () {
		// Keeps the body from going to sleep while the character stands still.
		rigidbody.WakeUp();
		// target stays null on non-escape levels, so those characters never move or turn here.
		if(isEscapeLevel && isAlive && target !=null)
		{
			self.enabled = true;
			if(self.enabled)
				self.destination = target.transform.position;
			// Within one unit of the destination the idle state (0) plays; otherwise the walk
			// state (1) plays; state 2 is death.
			if(self.remainingDistance <= 1)
			{
				anim.SetInteger("State",0);
				if(safeArea==target && firsttime)
				{
					
				}
			}
			else
				anim.SetInteger("State",1);
			
			
			
			float speed = 2f;
			// Slerp covers deltaTime*2 of the remaining angle each frame, about 3% at 60 fps, so
			// the turn eases in rather than snapping.
			var newRotate = Quaternion.LookRotation(target.transform.position-(this.gameObject.transform.position));
			this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, newRotate, Time.deltaTime * speed);
			
		}
	}
	IEnumerator family_death()
	{
		while(true){
			yield return new WaitForEndOfFrame();
			// The flag is cleared every frame, so any number of hazard contacts within one frame
			// count as a single hit.
			if(Constants.family_die && die_count<=0){
				
				isAlive= false;
				anim.SetInteger("State",2);
				
				
				// At timeScale 0.2 the scaled 1.5 s wait below lasts about 7.5 real seconds before
				// game over.
				Time.timeScale = 0.2f;
				cam.SetActive(true);
				iTween.RotateBy(cam,iTween.Hash("y",0f,"time",3f));
				yield return new WaitForSeconds(1.5f);
				GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>().gameOver();
				Constants.family_die = false;
				break;
			}
			if(Constants.family_die)
				die_count--;
			Constants.family_die = false;
			
		}
		
		
		
	}
	void OnTriggerExit(Collider collision){
		
		
		if(collision.gameObject.tag == Constants.Door){
			// Physics is turned off while inside a door trigger and back on when leaving it.
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
		
		
	}
	void OnTriggerEnter(Collider collision){
		if(collision.gameObject.tag == Constants.Door){
			
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
		
		if(collision.gameObject.tag == Constants.TANK3D_TAG_ESCAPE_CHECKPOINT){
			reachSafeArea();
		}
		
		if(collision.gameObject.tag == Constants.TANK3D_TAG_TEMP){
			Constants.family_die = true;
		}
	}
	public void reachSafeArea(){
		checkPointReached = true;
		target = safeArea.transform;
		GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>().lvlComplete(true);
	}
	
	void playWalkSound(){
		
	}
	
	void playSwordClashSound(){
		
	}
}
