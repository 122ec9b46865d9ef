/*
 * Controls one dragon and reports to the DragonsSceneBehaviour it finds in Start, which
 * coordinates all dragons. Grounded dragons play random idles and wander by NavMeshAgent. When the
 * player comes within groundDistanceFromPlayerLim, they stop and attack. Being hit or alerted
 * branches on isGroundToAir, isRunner, isGrounded, isAttacking and canHit to flee, take off, chase
 * or re-attack. Airborne dragons swoop through the DiveStart, StartAttack and DiveEnd steps, and
 * the scene gives the attack turn back through AirAttackEnded and isBackInAir. Attacks end in
 * PlayerHit, which sets Constants.isGameOver unless isHit was set during the attack.
 */
using UnityEngine;
using System.Collections;

public class DragonController : MonoBehaviour {
	
	public float walkThreshold = 10.0f;
	public bool isFireBreather = true;
	
	public Vector3 flightPos;
	public bool isGrounded;
	public bool isBackInAir = true;
	public float groundDistanceFromPlayerLim = 30.0f;
	public float delayAfterAttack =5.0f;
	
    public Animator anim;
	bool isAttacking=false;
	public bool isDead=false;
	public bool isHit=false;
	
	bool isFirring=false;
	/// <summary>
	/// Becomes true on the first GroundAttack; it blocks further proximity triggers in Update and
	/// selects the re-attack branch in GotHit.
	/// </summary>
	bool canHit = false;
	
	Vector3 lastPos;
	Transform player;
	
	public ParticleSystem fire;
	
	public bool isRunner=false;
	bool isRunningAway;
	
	public Transform runAwayPos;
	
	public bool isGroundToAir=false;
	public float groundToAirTransitionDelay=0.0f;
	bool isAlert;
	
	DragonsSceneBehaviour mainController;

    public float startMoveDelay = 0f;

	
	void Awake()
	{
		
        if(isGrounded){
            GetComponent<Animator>().enabled = false;
            anim.Play("idle");
        }
		fire.Pause();

	}
	
	void Start () {
		Debug.Log("Dragon controller : "+transform.name);
		mainController = FindObjectOfType<DragonsSceneBehaviour>();
		mainController.RegisterDragon(this);
		
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		lastPos = transform.position;
		
		if(isGrounded){
			StartCoroutine(idle());
			if(PreferenceManager.getStoreTutorialShown())
				StartCoroutine(randomMoveGround());
        }
  	}
	
	
    void Update () {
		if(isDead){
			return;
		}
		
		if(isGrounded)
		{
			// Movement counts as walking when it exceeds walkThreshold units per second. With the
			// default 10 at 60 fps, that is more than about 0.17 units in one frame.
			if(Vector3.Distance(transform.position, lastPos) > walkThreshold*Time.deltaTime)
                anim.SetBool("IsWalking", true);
            else
                anim.SetBool("IsWalking", false);
				
            // Fires only once, because GroundAttack sets canHit.
            if (!canHit && Vector3.Distance(transform.position, player.position) < groundDistanceFromPlayerLim)
            {
                GetComponent<NavMeshAgent>().enabled = false;
                mainController.StartSlowMotion(0f, 0.5f);
                GroundAttack();
            }			
		}
		
		lastPos = transform.position;
	}
	
	void DiveStart()
	{
		Constants.FlyingDragonAttackStart=true;
		if( anim != null)
		{	
			anim.SetTrigger("SwoopStart");
		}
		
		mainController.StartSlowMotion(2f, 0.5f);
		
		// Each dive starts with isHit cleared, so a hit from an earlier swoop does not protect the
		// player in this one.
		if(isHit)
		{
			isHit=false;
		}	
	}
	
	void DiveEnd()
	{
		if( anim != null)
		{
			anim.SetTrigger("SwoopEnd");
		}
		
		isFirring=false;
		isHit=false;
		// Frees the scene to hand the next air attack to a dragon. This dragon only becomes
		// eligible again after delayAfterAttack seconds.
		mainController.AirAttackEnded();
		
		Invoke("WaitAfterAttack", delayAfterAttack);
	}
	
	void StartAttack()
	{
		if( anim != null)
		{	
			Constants.isDeadByBite= true;
			if(isFireBreather)
			{
				isFirring=true;
				anim.SetTrigger("FlyBreath");
				// The fire starts after 0.5 s and burns for 2 s, so the player hit check runs 2.5
				// s after the attack starts.
				StartCoroutine(dragonBreath(2f, 0.5f));
			}
			else
			{
				StartCoroutine(AttackAfterDelay());
			}	
			
		}
	}
	
	IEnumerator AttackAfterDelay()
	{
		yield return new WaitForSeconds(1f);
		anim.SetTrigger("FlyAttack");
	}
	
	void WaitAfterAttack()
	{
		isBackInAir=true;
	}
	
	public void PlayDeathAnim()
	{
		mainController.OnDragonDeath();
		// Stops idle, wandering and breath coroutines, so no PlayerHit can fire after death.
		StopAllCoroutines();
		anim.SetBool("IsDead", true);
		if(isGrounded)
		{
			anim.SetTrigger("GroundDie");
			GetComponent<NavMeshAgent>().enabled = false;
		}
		 
		else
		{
			anim.SetTrigger("FallDown");
			// An airborne dragon may die mid-swoop, so it releases the scene's wait for the
			// current air attack.
			mainController.AirAttackEnded();
		}
		
		isDead = true;
	}
	
	IEnumerator idle(){
		while(isGrounded && !isAttacking && !isDead){
			yield return new WaitForSeconds(Random.Range(5.0f, 15.0f));
			if(Random.Range(0.0f, 100.0f) > 50.0f)
			{
				anim.SetTrigger("GroundIdle1");
				Methods.playSound(Constants.getAudioFromContainer("DragonIdle"));
			}
				
			else
			{
				anim.SetTrigger("GroundIdle2");
				Methods.playSound(Constants.getAudioFromContainer("DragonScream"));
			}
		}
	}
	
	void GotHit()
	{
		if(isDead){
			return;
		}
		
		// The first hit alerts every registered dragon. This dragon's own AlertDragon call then
		// does nothing because isAlert is already set.
		if(!isAlert)
		{
			isAlert=true;
			mainController.AlertAll(this);
		}
		
		// Take-off takes priority over every other reaction, and clearing isGrounded keeps later
		// hits out of the ground branches.
		if(isGroundToAir && isGrounded){
			isGrounded = false;
			StopAllCoroutines();
			StartCoroutine(groundToAirTransition());
			return;
		}
		
		
		if(isGrounded && isRunner)
		{
			if(isRunningAway)
			{
				anim.SetTrigger("GroundGotHit");
				return;
			}
			
			StopAllCoroutines();
			isRunningAway=true;
			
			anim.SetTrigger("GroundGotHit");
			var agent = GetComponent<NavMeshAgent>();
			
			agent.Stop();
			if(PreferenceManager.getGameTutorialShowin())
				agent.SetDestination(runAwayPos.position);
			
		}
		else if(!isGrounded && isRunner)
		{
			if(isRunningAway)
			{
				return;
			}
			StopAllCoroutines();
			isRunningAway=true;
			GetComponent<Animator>().enabled = false;
			LeanTween.move(gameObject, transform.position + gameObject.transform.forward * 10000f, 4f);
		}
		else if(isGrounded && !isAttacking)
		{
			isAttacking=true;
			var agent = GetComponent<NavMeshAgent>();
			anim.SetTrigger("GroundGotHit");
			agent.Stop();
			
			Constants.FireDragonAttackStart=true;
			agent.SetDestination(player.position);
		}
		else if(isGrounded && isAttacking && canHit)
		{
			fire.Stop();
			StopAllCoroutines();
			StartCoroutine(GroundAttackAfterDelay(5f));
			mainController.StartSlowMotion(0f, 0.5f);
			anim.SetTrigger("GroundGotHit");
		}
		else if(isGrounded && isAttacking && !canHit)
		{
			var agent = GetComponent<NavMeshAgent>();
			anim.SetTrigger("GroundGotHit");
			agent.Stop();

			StartCoroutine(RestartMovingAfterDelay(0.5f, agent));
		}
		
		// isHit makes a pending PlayerHit in this swoop harmless. Stopping coroutines mid-breath
		// prevents dragonBreath from reaching PlayerHit at all.
		if(!isGrounded)
		{
			isHit = true;
			
			if(isFirring)
			{
				fire.Stop();
				StopAllCoroutines();
			}	
		}
  	}
	
	/// <summary>
	/// Mirrors GotHit without the hit animations. The resume delay for a dragon that is not yet in
	/// range is 5 s instead of 0.5 s.
	/// </summary>
	void GotAlerted()
	{
		if(isDead){
			return;
		}
		
		if(isGroundToAir && isGrounded){
			isGrounded = false;
			StopAllCoroutines();
			StartCoroutine(groundToAirTransition());
			return;
		}
		
		
		if(isGrounded && isRunner)
		{
			if(isRunningAway)
			{
				return;
			}
			StopAllCoroutines();
			isRunningAway=true;
			
			var agent = GetComponent<NavMeshAgent>();
			
			agent.Stop();
			if(PreferenceManager.getGameTutorialShowin())
				agent.SetDestination(runAwayPos.position);
			
		}
		else if(isGrounded && !isAttacking)
		{
			isAttacking=true;
			var agent = GetComponent<NavMeshAgent>();
			agent.Stop();
			
			agent.SetDestination(player.position);
		}
		else if(isGrounded && isAttacking && canHit)
		{
			fire.Stop();
			StopAllCoroutines();
			StartCoroutine(GroundAttackAfterDelay(5f));
			mainController.StartSlowMotion(0f, 0.5f);
		}
		else if(isGrounded && isAttacking && !canHit)
		{
			var agent = GetComponent<NavMeshAgent>();
			agent.Stop();

			StartCoroutine(RestartMovingAfterDelay(5f, agent));
		}
		
		if(!isGrounded)
		{
			
		}
  	}

	IEnumerator groundToAirTransition(){
		yield return new WaitForSeconds(groundToAirTransitionDelay);
		var agent = GetComponent<NavMeshAgent>();
		anim.Play("flyBegin");
		// After the agent is destroyed, GetComponent<NavMeshAgent> returns null, which
		// RestartMovingAfterDelay checks for.
		Destroy(agent);
		yield return new WaitForSeconds(2f);
		LeanTween.moveLocal(gameObject, flightPos, 5f);
		LeanTween.rotateLocal(gameObject, Vector3.zero, 4f);
		yield return new WaitForSeconds(5f);
		GetComponent<Animator>().enabled = true;
		// The Animator is re-enabled and the dragon is marked ready only after the 5 s move, and
		// the scene then treats it as available for dives.
		isBackInAir = true;
	}
	
	void PlayerHit()
	{
		if(!isHit)
		{	
			Constants.isGameOver=true;
		}	
	}
	
	IEnumerator GroundAttackAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		isAttacking=true;
		GroundAttack();
	}
	
	IEnumerator RestartMovingAfterDelay(float delay, NavMeshAgent agent)
	{
		yield return new WaitForSeconds(delay);
		if(agent!=null)
		{
			agent.Stop();
			agent.SetDestination(player.position);
		}
	}
	
	void GroundAttack()
	{
		canHit=true;
		if(isFireBreather)
		{
			anim.SetTrigger("GroundBreath");
			StartCoroutine(dragonBreath(2f, 0.5f));
		}
		else
		{
			if(Random.Range(0f, 100f)>50f)
			{
				anim.SetTrigger("GroundAttack1");
				StartCoroutine(attackHitAfterDelay(1f));
			}
			
			else
			{
				anim.SetTrigger("GroundAttack2");
				StartCoroutine(attackHitAfterDelay(1f));
			}
			
			Methods.playSound(Constants.getAudioFromContainer("DragonClaw"));
				
		}
		
	}
	
	IEnumerator dragonBreath(float time, float delay)
	{
		yield return new WaitForSeconds(delay);
		fire.Play();
		Methods.playSound(Constants.getAudioFromContainer("DragonFire"));
		yield return new WaitForSeconds(time);
		// The achievement unlocks whenever the breath finishes, whether or not the player is
		// spared by isHit.
		PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_DRAGON_BREATH");
		PlayerHit();
		fire.Stop();
	}

	
	/// <summary>
	/// Every 10–30 s, the dragon walks to a point 50–80 units straight ahead. It stops once the
	/// dragon attacks or takes off.
	/// </summary>
	IEnumerator randomMoveGround(){
        yield return new WaitForSeconds(startMoveDelay);
		while(isGrounded && !isAttacking){
			var agent = GetComponent<NavMeshAgent>();
			agent.Stop();
			agent.SetDestination(transform.position + transform.forward * Random.Range(50.0f, 80.0f));
			yield return new WaitForSeconds(Random.Range(10.0f, 30.0f));
		}
	}
	
	IEnumerator attackHitAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		PlayerHit();
	}
	
	/// <summary>
	/// The isAlert guard makes each dragon react to only the first alert.
	/// </summary>
	public void AlertDragon(DragonController source)
	{
		if(!isAlert)
		{
			isAlert=true;
			GotAlerted();
		}
	}
	 
	void FallingHitGround()
	{
		anim.SetTrigger("HitGround");
		GetComponent<Animator>().enabled =false;
	}
		
}
