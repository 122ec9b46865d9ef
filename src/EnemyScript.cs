/*
 * Shared enemy behaviour that the soldier, commando, tank and copter scripts extend. onSpawn
 * resets the enemy from an EnemyDO and starts a movement coroutine for the level's mission type.
 * In StandAndDeliver the enemy closes on the player and then fires. In PointAtoB it runs to an
 * exit transform and recycles itself there. setDamage reduces health and, on death, stops the
 * coroutines, raises OnEnemyKilled and recycles the enemy after a delay. Subclasses hook in
 * through OnStartingFire, OnGunFired and playDeathAnimation.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour
{
	/// <summary>
	/// Both are ints, so Random.Range picks an extra stop distance from 1 to 9; the upper bound is
	/// excluded.
	/// </summary>
	private const int MIN_RAND_STOP = 1;
	private const int MAX_RAND_STOP = 10;
	/// <summary>
	/// A PointAtoB enemy recycles once it is within 5 units of its exit.
	/// </summary>
	private const float EXIT_DISTANCE_OFFSET = 5;
	private float distanceOffset;
	/// <summary>
	/// Flipped between -1 and 1 every frame by SADmoveToTargetSimple.
	/// </summary>
	private float offsetForShake = -1;
	
	// Hit points of the enemy
	float MAX_HEALTH = 0;
	
	
	/// <summary>
	/// Refilled from pData on every spawn; health, speeds, distances, fire rate and recycle delay
	/// are all read from it.
	/// </summary>
	protected EnemyDO myData = new EnemyDO();
	
	
	public Canon gun;
	
	/* Healthbar */
	public GameObject healthBar;
	
	public static event System.Action OnEnemyKilled;  
	public static event System.Action OnEnemyExit;  
	
	
	// Rotationspeed
	public float rotationSpeed;
	
	// Reference to the GameObject this enemy tries to seek
	GameObject target;
	
	Bullet hitBullet;
	
	PlayerScript playerScript;
	
	
	bool isFiring = false;
	
	/// <summary>
	/// Makes sure the kill bookkeeping in setDamage runs once per life, and keeps the PointAtoB
	/// loops running.
	/// </summary>
	bool isAlive = false;
	
	Transform targetTransform;
	// Our navmesh agent
	
	NavMeshAgent self;
	
	float distance;
	
	RaycastHit hit;
	
	public Transform firePosition;
	public GameObject MuzzleFlash;
	public GameObject fireComponent;
	
	public GameObject Head;
	
	
	private Vector3 MuzzleScale;
	
	public AudioSource deathSound;
	
	HudScript hud;
	
	
	public bool isRayCastFire;
	
	Transform exitTransform;
	
	public ModelAnimatorScript animScript;
	
	public bool deathAnimFix;
	
	
	public bool isSoldier;
	
	public AudioSource []randomSoldierSounds;
	
	float pDistance;

    public bool disableFireEffect;
	
	
	void Start()
	{
	}
	
	// use this for initialization
	public void onSpawn(EnemyDO pData, Transform exitTransform)
	{
		Constants.totalSpawn++;
		
		myData.copyValues(pData);
		
		if(self == null)
		{
			self  = gameObject.GetComponent<NavMeshAgent>();
			
			// Let's filter by tag and get the tank
			target  	= GameObject.FindGameObjectWithTag("Player");
			
			// I'm storing the transform for faster access rather than grabbing it every time
			targetTransform = target.transform;
			
			playerScript = target.GetComponent<PlayerScript>();
			
			if(MuzzleFlash!=null)
			{
				MuzzleScale = MuzzleFlash.transform.localScale;
			}
		}
		
		// The health at spawn becomes the denominator for the health bar.
		MAX_HEALTH = myData.health;
		
		if(self!=null)
		{
			self.speed = myData.moveSpeed;
		}
		
		isAlive = true;
		
		isFiring = false;
		
		healthBar.transform.localScale = Vector3.one;
		
		collider.enabled = true;
		
		if(Head!=null)
		{
			Head.SetActive(true);
		}
		
		
		hud =  GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		
		if(LMC.currentLevelData!=null)
		{
			
			switch(LMC.currentLevelData.missionType)
			{
			case LevelData.MissionType.StandAndDeliver:
				if(self!=null)
				{
					self.enabled = true;
					self.stoppingDistance = 0.0f;
					
					// With stopDistance 10 and an offset of 4, the enemy stops at 14 units, so
					// enemies spread out instead of stopping on one ring.
					distanceOffset = UnityEngine.Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);
					self.SetDestination(targetTransform.position);
					StartCoroutine("SADmoveToTargetNavMesh");
				}else
				{
					gameObject.transform.LookAt(target.transform);
					StartCoroutine("SADmoveToTargetSimple");
				}
				
				break;
			case LevelData.MissionType.PointAtoB:
				
				// set exit transform as target
				targetTransform = exitTransform;
				
				if(self!=null)
				{
					self.enabled = true;
					self.stoppingDistance = 0.0f;
					
					StartCoroutine("PABmoveToTargetNavMesh");
				}else
				{
					StartCoroutine("PABmoveToTargetSimple");
				}
				break;
			}
		}
		
		if(animScript!=null)
			animScript.playAnim(ANIMSTATES.Infantry.RUNNING);
		
		if(isSoldier)
		{
			int chance = UnityEngine.Random.Range(0,100);
			
			
			// Values 81 to 99 pass, which is 19 of 100, so about a 19% chance of a spawn line.
			if(chance>80)
			{			
				Methods.playSound(randomSoldierSounds[UnityEngine.Random.Range(0,randomSoldierSounds.Length)]);
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Moves toward the player until the distance is at most stopDistance plus the offset, then
	/// stops and fires. Once firing, the distance is not checked again. When the player dies or
	/// gameplay ends, it stops firing and the animation, then ends itself.
	/// </summary>
	IEnumerator SADmoveToTargetNavMesh()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			// Did we clear? Skip this iteration
			if(target!=null)
			{
				if(!playerScript.isPlayerDead() && !LMC.gameplayOver)
				{	
					
					if(!isFiring)
					{
						distance = Vector3.Distance(targetTransform.position, transform.position);
						
						
						if(distance <= myData.stopDistance + distanceOffset)
						{
							if(!isFiring)
							{
								self.Stop();
								
								startFiring();	
							}
						}else
						{
							self.destination = targetTransform.position;
							
						}
					}
				}else
				{
					
					
					if(isFiring)
					{
						
						stopFiring();
						
						if(self!=null)
						{
							self.Stop();
						}
						
						if(animScript!=null)
						{
							animScript.stopAnim();
						}
						
						StopCoroutine("SADmoveToTargetNavMesh");
					}
				}
			}
			
			yield return Methods._sync(this);
		}
	}
	
	/// <summary>
	/// True when the agent is within its stopping distance of its destination and either still has
	/// a path or has zero velocity.
	/// </summary>
	protected bool pathComplete()
	{
		if (Vector3.Distance(self.destination, self.transform.position) <= self.stoppingDistance)
		{
		    if (self.hasPath || self.velocity.sqrMagnitude == 0f) 
			{
				return true;
			}
		}

		return false;
	}

	
	IEnumerator SADmoveToTargetSimple()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			// Nudges the enemy by plus or minus 1e-6 on alternate frames, so the net movement over
			// two frames is zero.
			offsetForShake = offsetForShake * -1;
			transform.Translate(1.0e-6f * offsetForShake , 0, 0);
			
			// Did we clear? Skip this iteration
			if(target!=null)
			{
				
				if(!playerScript.isPlayerDead()  && !LMC.gameplayOver)
				{	
					distance = Vector3.Distance(targetTransform.position, transform.position);
					
					// Unlike the NavMesh variant, this uses stopDistance with no random offset.
					if(distance  > myData.stopDistance)
					{				
						
						transform.rotation = Quaternion.Slerp(transform.rotation,
							Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed*Time.deltaTime);
						
						transform.position += transform.forward *  myData.moveSpeed * Time.deltaTime;
						
						
					}else
					{
						if(!isFiring)
						{
							transform.LookAt(targetTransform.position);
							startFiring();
						}
					}
				}else
				{
					if(isFiring)
					{
						stopFiring();
						
						StopCoroutine("SADmoveToTargetSimple");
					}
				}
			}
			
			yield return Methods._sync(this);
		}
	}
	
	/// <summary>
	/// Follows the exit until the player dies, this enemy dies or gameplay ends, then stops the
	/// agent and the animation. The recycle check uses the distance measured on the previous pass.
	/// </summary>
	IEnumerator PABmoveToTargetNavMesh()
	{
		float distance = Vector3.Distance(transform.position, targetTransform.position);
		
		while(!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
		{
			
			yield return new WaitForEndOfFrame();
			
			self.destination = targetTransform.position;
			
			if(distance <= EXIT_DISTANCE_OFFSET)
			{
				PABRecycle();
			}
			
			distance = Vector3.Distance(transform.position, targetTransform.position);
			
			yield return Methods._sync(this);
		}
		
		self.Stop();
		
		if(animScript!=null)
			animScript.stopAnim();
	}
	
	IEnumerator PABmoveToTargetSimple()
	{
		float distance = Vector3.Distance(transform.position, targetTransform.position);
		
		while(!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
		{
			
			yield return new WaitForEndOfFrame();
			
			transform.rotation = Quaternion.Slerp(transform.rotation,
				Quaternion.LookRotation(targetTransform.position - transform.position), rotationSpeed*Time.deltaTime);
			
			transform.position += transform.forward *  myData.moveSpeed * Time.deltaTime;
			
			if(distance <= EXIT_DISTANCE_OFFSET)
			{
				PABRecycle();
			}
			
			distance = Vector3.Distance(transform.position, targetTransform.position);
			
			yield return Methods._sync(this);
		}
		
		if(animScript!=null)
			animScript.stopAnim();
	}
	
	void stopFiring()
	{
		if(self!=null)
		{
			self.Stop();
		}
		
		isFiring = false;
		StopCoroutine("startFire");
	}
	
	/// <summary>
	/// OnStartingFire runs before the fire loop, so subclasses set up effects such as gun rest
	/// scales before the first OnGunFired.
	/// </summary>
	void startFiring()
	{
		OnStartingFire();
		isFiring = true;
		StartCoroutine("startFire");
	}
	
	
	void OnTriggerEnter(Collider collider)
	{
	}
	
	/// <summary>
	/// Raises OnEnemyExit, removes the enemy from the scene count, then hands it to Recycle.
	/// </summary>
	void PABRecycle()
	{
		if(OnEnemyExit != null)
		{
			OnEnemyExit();
		}
		
		LMC.totalEnemyUnitsInScene--;
		
		this.Recycle<EnemyScript>();
	}
	
	/// <summary>
	/// Only width x changes; health 30 out of 120 gives x = 0.25. At zero or below, the bar keeps
	/// its last width.
	/// </summary>
	void updateHealthBar()
	{
		
		if(myData.health > 0)
		{
			float f = myData.health/MAX_HEALTH;
			Vector3 currentScale = healthBar.transform.localScale;
			healthBar.transform.localScale = new Vector3(f,currentScale.y,currentScale.z);
			
		}
	}
	
	/// <summary>
	/// Returns true whenever health is zero or below, including further hits on an enemy that is
	/// already dead. The death steps run only on the first such hit.
	/// </summary>
	public bool setDamage(float damage)
	{
		myData.health -= damage;
		
		updateHealthBar();
		
		if(myData.health <= 0)
		{
			if(isAlive)
			{
				LMC.g_enemyUnitsRemaining--;
				
				// In PointAtoB, a killed enemy also leaves the scene count, just as one that
				// reaches the exit does in PABRecycle.
				if(LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
				{
					LMC.totalEnemyUnitsInScene--;
					
					Debug.Log("Death Recycle : "+LMC.totalEnemyUnitsInScene);
				}
				
				if(Head!=null)
				{
					Head.SetActive(false);
				}
				
				isAlive = false;
				
				transform.collider.enabled = false;
				
				stopFiring();
				
				stopMovement();
				
				
				if(self!=null)
				{
					self.enabled = false;
				}
				
				
				if(deathAnimFix)
				{
					LeanTween.moveY(gameObject,transform.position.y-0.9f,1);
				}
				
				playDeathAnimation();
				
				// The enemy stays visible for myData.recycleDelay seconds so the death animation
				// can play out.
				StartCoroutine("recycleSelf");
				
				if(OnEnemyKilled != null)
				{
					OnEnemyKilled();
				}
			}
			
			
			return true;
		}
		
		return false;
	}
	
	void stopMovement()
	{
		switch(LMC.currentLevelData.missionType)
		{
		case LevelData.MissionType.StandAndDeliver:
			if(self!=null)
			{
				StopCoroutine("SADmoveToTargetNavMesh");	
			}else
			{
				StopCoroutine("SADmoveToTargetSimple");
			}
			break;
		case LevelData.MissionType.PointAtoB:
			if(self!=null)
			{
				StopCoroutine("PABmoveToTargetNavMesh");	
			}else
			{
				StopCoroutine("PABmoveToTargetSimple");
			}
			break;
		}
	}
	
	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(myData.recycleDelay);
		
		this.Recycle<EnemyScript>();	
	}
	
	public virtual void playDeathAnimation ()
	{
		Methods.playSound(deathSound);
	}
	
	
	/// <summary>
	/// Fires at once and then every fireRate seconds until the player is dead. Without raycast
	/// fire, every shot damages the player. With it, only a ray hit on an object tagged Player
	/// does, within 1.5 times stopDistance; for example, 10 gives 15 units.
	/// </summary>
	IEnumerator startFire()
	{
		while(!playerScript.isPlayerDead())
		{
			Vector3 firePos = (firePosition == null)?transform.position:firePosition.position;
			
			OnGunFired();
			
			if(!isRayCastFire)
				
			{
				playerScript.setDamage(myData.fireDamage);
				playerScript.CalculateEnemyDirection(gameObject.transform);
			}else {
				
				if (Physics.Raycast(firePos, fireComponent.transform.forward, out hit,myData.stopDistance * 1.5f)){
					
					if(hit.transform.tag.Equals("Player"))
					{
						playerScript.setDamage(myData.fireDamage);
						
						playerScript.CalculateEnemyDirection(gameObject.transform);
					}
				}
				
				Debug.DrawRay(firePos, fireComponent.transform.forward * (myData.stopDistance * 1.5f), Color.yellow);
			}
			
			yield return new WaitForSeconds(myData.fireRate);
		}	
	}
	
	public virtual void OnGunFired ()
	{
        if (!disableFireEffect)
        {
            // Turns the whole enemy to face the player on each shot, then shows the muzzle flash.
            Vector3 targetPos = new Vector3(playerScript.transform.position.x,playerScript.transform.position.y, playerScript.transform.position.z);
		    transform.LookAt(targetPos);
		
		    if(MuzzleFlash!=null)
		    {
			    animateMuzzle();
		    }
        }	
		
	}
	
	public virtual void OnStartingFire ()
	{
		
	}
	
	
	void animateMuzzle()
	{
		MuzzleFlash.SetActive(true);
		
		MuzzleFlash.transform.localScale = MuzzleScale;
		
		// The scale is reset from MuzzleScale, captured at the first spawn, then shrunk to zero
		// over 0.1 seconds, and the flash is hidden when the tween ends.
		LeanTween.scale(MuzzleFlash, Vector3.zero, 0.1f).setOnComplete(onMuzzleComplete);
	}
	
	void onMuzzleComplete()
	{
		MuzzleFlash.SetActive(false);
	}
	
	
	public GameObject getTarget()
	{
		return target;
	}
}
