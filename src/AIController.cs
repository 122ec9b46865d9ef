/*
 * Drives one enemy: after an ActivateAfter delay it can re-pick its target each frame, chase and
 * attack that target through a NavMeshAgent and an Animator, or walk to a TV spot in casual mode.
 * Start caches components and keeps the agent off for one fixed step. It then enables the agent
 * and EnemyPetrol and launches the RandomAttack loop. Update calls OldEnemyBehaviour while
 * isNeedToChase is set. That method raises isAlert and isAttacking, and RandomAttack polls
 * isAttacking every 0 to 3 seconds to fire an attack. FixedUpdate and the raycast helpers can also
 * raise isAlert or isNeedToChase, and they resize the lineofsight sprite.
 */
using UnityEngine;
using System.Collections;
using Prime31;
   
public class AIController : MonoBehaviour
{
    /// <summary>
    /// Selects what RandomAttack does on each attack; stick also makes Start fetch EnemyGunFire and
    /// the first child EnemyShooting.
    /// </summary>
    public enum animationType {punch,stick,taser,random};

    // Public
    public float ActivateAfter { get; set; }
    /// <summary>
    /// When true, the alert enemy sits between AttackThreshold and runThreshold or beyond, and a
    /// fifth-call tick arrives, OldEnemyBehaviour starts InSight instead of dropping the attack.
    /// </summary>
    public bool OnPlayerDetectedLevelFail;
    public float RaycastSightDistance = 60;
    public float AttackThreshold = 2.0f;
    /// <summary>
    /// Inside this distance the enemy turns alert; beyond it, a non-alert enemy whose patrol has no
    /// points walks home.
    /// </summary>
    public float runThreshold = 4.0f;
    public float movementThreshold = 1.0f;
    /// <summary>
    /// Overwritten by Start and resetTarget, so an inspector value does not last.
    /// </summary>
    public string Target_Tag = string.Empty;
    public Transform KillPosition;
    public Transform TVposition;
    // Private


    private NavMeshAgent agent;
    private Vector3 defaultLocation;
    private Vector3 prevLocation;
    /// <summary>
    /// Holds 100 until first computed, so RayCastToAllSide does not set isNeedToChase while player
    /// is still null.
    /// </summary>
    private float DistanceFromPlayer = 100;
    public Animator Anim;

    private GameObject player;
    
    

    /// <summary>
    /// With minimumDistance, which keeps its default 0 here, this bounds the ray distance that
    /// UpdateScale maps onto the sight sprite's height.
    /// </summary>
    private float maximumDistance = 14.5f;

    private float minimumDistanceScale = 0.005f;
    private float maximumDistanceScale = 1.0f;
    /// <summary>
    /// Cleared by Dodge and restored one second later by PlayDodge.
    /// </summary>
    private bool canDodge = true;
    
    // infomation bools for input on inspector

    public bool is_prisoner;

    public bool is_tutorial;
	
	public bool have_gifts;

    public bool have_key;

    public bool have_card;

    public bool have_Gun;

    public bool Droping_Uniform;
    public bool hudOverride;
    public bool isDead = false;
    public string PrimaryTarget_Tag;

    public bool isEnabled;

    public animationType type = animationType.punch;

    public bool SmartEnemy;

    /// <summary>
    /// Within this distance the Sneak animation is on and the agent slows to 0.5.
    /// </summary>
    public float SneakThreshHold;
    /// <summary>
    /// Gates OldEnemyBehaviour in Update; set by either raycast helper.
    /// </summary>
    public bool isNeedToChase;
    /// <summary>
    /// Only entry 0 is used, as the origin of both rays.
    /// </summary>
    public GameObject[] RayCastPositions;

    /// <summary>
    /// Set with casual_mode_initiated by MovetoTVposition; Update then runs MoveToTv once and
    /// clears the initiated flag, so each request sets one destination.
    /// </summary>
    private bool casual_mode = false;

    /// <summary>
    /// Sticky: once set, the chase continues at any distance, and no method here sets it back to
    /// false.
    /// </summary>
    public bool isAlert;
    private EnemyPetrol enemyPetrolController;

    private bool casual_mode_initiated;

    /// <summary>
    /// Kept so that stopRandomAttack can stop this exact coroutine instance.
    /// </summary>
    private IEnumerator randomAttackRoutine;

    /// <summary>
    /// Targets whichever is nearer, the player or the object tagged PrimaryTarget_Tag; a
    /// player-tagged object must exist.
    /// </summary>
    void resetTarget()
    {
        // This local shadows the field; the field is assigned only when the player wins.
        GameObject player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
        float distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);
        GameObject pTarget = GameObject.FindGameObjectWithTag(PrimaryTarget_Tag);
        // Large sentinel so that a missing primary target always loses the comparison.
        float distancefromPrimaryTarget = 10000000;

        if (pTarget)
            distancefromPrimaryTarget = Vector3.Distance(transform.position, pTarget.transform.position);

        // Example: player at 5 and primary target at 8 selects the player; at equal distance the
        // primary target is kept.
        if (distanceFromPlayer < distancefromPrimaryTarget)
        {
            Target_Tag = Constants.TANK3D_TAG_PLAYER;
            this.player = player;
        }
        else
            if (pTarget)
            {
                Target_Tag = PrimaryTarget_Tag;
                this.player = GameObject.FindGameObjectWithTag(Target_Tag);
            } 
        
    }

    IEnumerator Start()
    {
        if (type == animationType.stick)
        {
            enemy_gun_fire = gameObject.GetComponent<EnemyGunFire>();
            // Needs at least one EnemyShooting in the children, or indexing [0] throws.
            enemy_shoot = gameObject.GetComponentsInChildren<EnemyShooting>()[0];
        }

        Target_Tag = PrimaryTarget_Tag;
        player = GameObject.FindGameObjectWithTag(Target_Tag);
        agent = this.gameObject.GetComponent<NavMeshAgent>();
        defaultLocation = this.gameObject.transform.position;
        prevLocation = this.defaultLocation;
        // The agent and EnemyPetrol are switched on only after one WaitForFixedUpdate, so the
        // enemy has no navigation until then.
        agent.enabled = false;
        enemyPetrolController = GetComponent<EnemyPetrol>();

        yield return new WaitForFixedUpdate();
        agent.enabled = true;
        enemyPetrolController.enabled = true;

        randomAttackRoutine = RandomAttack();
        StartCoroutine(randomAttackRoutine);
    }


    private EnemyShooting enemy_shoot;

    private EnemyGunFire enemy_gun_fire;

    public float bullet_damage;

    public float shambleSpeed;

    float timer;

    /// <summary>
    /// Call counters that let each raycast helper cast only on every second call.
    /// </summary>
    int rayCastInterval;
    int rayCastInterval2;

    public GameObject lineofsight;

    float minimumDistance;

    /// <summary>
    /// Call counter shared by MoveToTv and OldEnemyBehaviour; Translate and attack decisions run
    /// only on every tenth or fifth count.
    /// </summary>
    int interval;
    public bool isAttacking = false;
    private int attackID = 0;

    
    void Update()
    {
        // Example: with ActivateAfter 2, roughly the first two seconds of frames return here.
        if (timer <= ActivateAfter)
        {
            timer += Time.deltaTime;
            return;
        }
        if (!hudOverride && isEnabled)
        {
            // Targets are re-chosen every frame unless the primary target is the player itself.
            if (PrimaryTarget_Tag != Constants.TANK3D_TAG_PLAYER)
                resetTarget();
            if (isNeedToChase)
                OldEnemyBehaviour();
            if (casual_mode && casual_mode_initiated)
            {
                MoveToTv();
                casual_mode_initiated = false;
            }
        }
    }

    /// <summary>
    /// Heads the agent slowly toward TVposition, turns a fraction toward it and, on every tenth
    /// count, feeds the last step length to Translate.
    /// </summary>
    void MoveToTv()
    {
        float distanceMoved = Vector3.Distance(this.gameObject.transform.position, prevLocation);
        prevLocation = this.gameObject.transform.position;
        Anim.SetBool("SneakMode", true);
        agent.speed = 1.0f;
        if (agent && agent.enabled)
        {
            agent.SetDestination(TVposition.position);
        }
        float lookRotationSpeed = 2.0f;
        Vector3 direction = (TVposition.position - this.gameObject.transform.position);
        Quaternion newRotation = Quaternion.LookRotation(direction);
        // Slerp by deltaTime times 2 turns part of the way each call instead of snapping.
        this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, newRotation, Time.deltaTime * lookRotationSpeed);
        if (interval % 10 == 0)
            Anim.SetFloat("Translate", distanceMoved);
        interval++;
    }

    /// <summary>
    /// Sets speed by distance, then either sends the enemy home or, once alert, chases, faces and
    /// on every fifth count decides between attacking, dodging and InSight.
    /// </summary>
    void OldEnemyBehaviour()
    {
        DistanceFromPlayer = Vector3.Distance(this.gameObject.transform.position, player.transform.position);
        float distanceMoved = Vector3.Distance(this.gameObject.transform.position, prevLocation);
        prevLocation = this.gameObject.transform.position;
        if (DistanceFromPlayer > SneakThreshHold)
        {
            Anim.SetBool("SneakMode", false);
            agent.acceleration = 8;
            agent.speed = shambleSpeed;
        }
        else
        {
            Anim.SetBool("SneakMode", true);
            agent.speed = 0.5f;
        }
        // Only when not alert and the patrol has no points; otherwise EnemyPetrol or the chase
        // owns movement.
        if ((DistanceFromPlayer > runThreshold) && !isAlert && GetComponent<EnemyPetrol>().points.Length==0)
        {
            stopAttack();
            MoveToDefaultLocation();
            Anim.SetFloat("Translate", 0);
        }
        if (DistanceFromPlayer <= runThreshold || isAlert)
        {
            isAlert = true;

            if (isAlert)
            {
                Color col = Color.red;
                col.a = 0.4f;
                if (lineofsight != null)
                    lineofsight.GetComponent<tk2dSprite>().color = col;
                if (agent && agent.enabled)
                {
                    Debug.LogError("player pos = " + player.gameObject.tag);
                    agent.SetDestination(player.transform.position);
                    // Acceleration is re-rolled between 1 and 5 on each chase call.
                    agent.acceleration = Random.Range(1f,5f);
                    Anim.SetBool("IsAngry", false);
                }

                float lookRotationSpeed = 2.0f;
                Vector3 direction = (player.transform.position - this.gameObject.transform.position);
                Quaternion newRotation = Quaternion.LookRotation(direction);
                this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, newRotation, Time.deltaTime * lookRotationSpeed);

                if (interval % 5 == 0)
                {
                    if (DistanceFromPlayer <= AttackThreshold)
                    {
                        GetComponent<EnemyController>().isInsideDodgeArea = true;
                        if (Constants.isAttackStart && SmartEnemy)
                        {
                            // The integer Range(0, 10) gives 0 to 9, so values 6 to 9 dodge: about
                            // 40 percent.
                            if (Random.Range(0, 10) > 5)
                            {
                                Dodge();
                            }
                            else
                            {
                                // RandomAttack reads this flag on its next wake and plays the
                                // attack.
                                isAttacking = true;
                                Anim.SetFloat("Translate", distanceMoved);
                            }
                        }
                        else
                        {
                            isAttacking = true;
                            Anim.SetFloat("Translate", distanceMoved);
                        }
                    }
                    else
                        if(OnPlayerDetectedLevelFail)
                            StartCoroutine("InSight");
                        else
                        {
                            GetComponent<EnemyController>().isInsideDodgeArea = false;
                            stopAttack();
                            isAttacking = false;
                            Anim.SetFloat("Translate", 1);
                        }
                }
            }
        }
        interval++;
    }

    /// <summary>
    /// After one second, reports a hit to HudScript with 0 and the target's current health.
    /// </summary>
    private IEnumerator InSight()
    {

        yield return new WaitForSeconds(1);
        HealthController hc = player.GetComponent<HealthController>();
            Object.FindObjectOfType<HudScript>().onPlayerHit(0, hc.health);
    }

    /// <summary>
    /// A patrol collision with the player alerts the enemy, but only when a lineofsight sprite is
    /// assigned.
    /// </summary>
    void FixedUpdate()
    {
        if (lineofsight != null && enemyPetrolController!=null && enemyPetrolController.CollideToPlayer)
        {
            Color col = Color.red;
            col.a = 0.4f;
            if (lineofsight != null)
                lineofsight.GetComponent<tk2dSprite>().color = col;

            isAlert = true;
        }
    }

    /// <summary>
    /// On every second call, casts from RayCastPositions[0] toward the player; any hit resizes the
    /// sight sprite, and a player-tagged hit starts the chase.
    /// </summary>
    void FindAndRaycastToPlayerSide()
    {
        rayCastInterval++;
        if (rayCastInterval % 2 == 0)
        {
            RaycastHit hit;
            Vector3 direction = ((this.player.transform.position - this.RayCastPositions[0].transform.position));
            // The unit up vector is added to the direction, not the origin, so the ray tilts
            // upward more for a close player than a distant one.
            if (Physics.Raycast(this.RayCastPositions[0].transform.position, direction
                + new Vector3(0f, 1f, 0f), out hit, this.RaycastSightDistance))
            {
                GameObject hitGameObj = hit.collider.gameObject;
                Debug.DrawLine(this.RayCastPositions[0].transform.position, hit.point);
                float distance = Vector3.Distance(this.RayCastPositions[0].transform.position, hit.point);
                UpdateScale(distance);
                if (hitGameObj.tag.Equals(Constants.TANK3D_TAG_PLAYER))
                {
                    Color col = Color.red;
                    col.a = 0.4f;
                    if (lineofsight != null)
                        lineofsight.GetComponent<tk2dSprite>().color = col;
                    isAlert = true;
                    isNeedToChase = true;
                }
            }
            
        }
    }

    /// <summary>
    /// Casts straight ahead only to resize the sight sprite; the chase itself starts from plain
    /// distance against runThreshold.
    /// </summary>
    void RayCastToAllSide()
    {
        if (player != null)
        {
            DistanceFromPlayer = Vector3.Distance(this.gameObject.transform.position, player.transform.position);
        }
        rayCastInterval2++;

        if (rayCastInterval2 % 2 == 0)
        {
            
            RaycastHit hit;
            Vector3 direction = this.transform.forward;
            if (Physics.Raycast(this.RayCastPositions[0].transform.position, direction, out hit, this.RaycastSightDistance))
            {
                GameObject hitGameObj = hit.collider.gameObject;

                Debug.DrawLine(this.RayCastPositions[0].transform.position, hit.point);
                float distance = Vector3.Distance(this.RayCastPositions[0].transform.position, hit.point);
                Debug.LogError("distance ======= " + distance);
                UpdateScale(distance);
            }
        }

        if (DistanceFromPlayer <= runThreshold)
        { 
            isNeedToChase = true;
        }
    }

    /// <summary>
    /// Example: with 0 and 14.5 as bounds, a hit at 7.25 gives 0.5 and a height of 0.5025; hits at
    /// 14.5 or farther clamp to 1.
    /// </summary>
    private void UpdateScale(float distance)
    {
        float scale = (distance - minimumDistance) / (maximumDistance - minimumDistance);
        scale = Mathf.Clamp01(scale);
        Vector3 maximumScale = Vector3.one * maximumDistanceScale;
        Vector3 minimumScale = Vector3.one * minimumDistanceScale;
        if (lineofsight != null)
            lineofsight.transform.localScale = new Vector3(1, Vector3.Lerp(minimumScale, maximumScale, scale).y,
                1);
    }

    /// <summary>
    /// Reached only for SmartEnemy once Constants.isAttackStart is set.
    /// </summary>
    private void Dodge()
    {
        // canDodge blocks overlapping dodges and re-arms one second after the trigger.
        if (canDodge)
        {
            canDodge = false;
            StartCoroutine(PlayDodge());
        }
    }
    private IEnumerator PlayDodge()
    {
        gameObject.GetComponent<Animator>().SetTrigger("Dodge");
        yield return new WaitForSeconds(1);
        canDodge = true;
    }
    /// <summary>
    /// Resets the attack animation parameters; isAttacking is left to the caller.
    /// </summary>
    private void stopAttack()
    {
        attackID = 0;
        Anim.SetBool("Attacking", false);
    }
    IEnumerator updatePrevLocation()
    {
        yield return new WaitForSeconds(1);
        prevLocation = this.gameObject.transform.position;
    }

    /// <summary>
    /// Runs for the object's lifetime, waking every 0 to 3 seconds to attack once if isAttacking is
    /// set and the enemy is alive.
    /// </summary>
    IEnumerator RandomAttack()
    {
        while (true)
        {
            if (isAttacking && !isDead)
            {
                if (type == animationType.taser)
                    Anim.SetTrigger("TriggerAttack");
                else if (type == animationType.punch)
                    Anim.SetTrigger("TriggerAttack1");
                else if(type==animationType.stick)
                    enemy_gun_fire.OnGunFired(bullet_damage);
                else if (type == animationType.random)
                {
                    int attackIndex;
                    // The integer Range excludes 3, so each of the three triggers has a
                    // one-in-three chance.
                    attackIndex = Random.Range(0, 3);
                    if (attackIndex == 0)
                        Anim.SetTrigger("TriggerAttack");
                    else if (attackIndex == 1)
                        Anim.SetTrigger("TriggerAttack1");
                    else if (attackIndex == 2)
                        Anim.SetTrigger("TriggerAttack2");
                }
                // AttackID gets 0 or 1; the reset below clears only the field, not the animator
                // value.
                attackID = Random.Range(0, 2);
                
                Anim.SetBool("Attacking", true);
                Anim.SetFloat("AttackID", attackID); 
            }

            attackID = 0;

            float randomwait = Random.Range(0f, 3f);
            
            yield return new WaitForSeconds(randomwait);
        }
    }

    public void stopRandomAttack()
    {
        if (randomAttackRoutine != null)
            StopCoroutine(randomAttackRoutine);
    }

    /// <summary>
    /// Sets isAttacking, so RandomAttack attacks on its next wake.
    /// </summary>
    public void OnAttackStart()
    {
        isAttacking = true;
        UpdateAttackStateMachine();
    }

    public void OnAttackEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
    }

    private void UpdateAttackStateMachine()
    {
    }

    public void MoveToDefaultLocation()
    {
        if (agent && agent.enabled)
        {
            agent.SetDestination(this.defaultLocation);
        }
    }

    private void PlayerIsNear()
    {
        if (agent && agent.enabled)
        {
            agent.SetDestination(this.player.transform.position);
        }
    }

    /// <summary>
    /// The next OldEnemyBehaviour call chases regardless of distance, provided isNeedToChase is
    /// also set.
    /// </summary>
    public void AttractEnemy()
    {
        isAlert = true;
        
   
    }
    public void casual_mode_off()
    {
        casual_mode = false;
    }
    
    public bool is_casual_mode()
    {
        return casual_mode;
    }
    public void MovetoTVposition()
    {
        casual_mode = true;
        casual_mode_initiated = true;
    }
    /// <summary>
    /// Uses enemy_shoot, which Start fetches only for the stick type.
    /// </summary>
    public void animFireEvent()
    {
        enemy_shoot.Shoot(bullet_damage);
    }
}
