/*
 * Tracks a character's health and reacts to each hit. getHitWithDamage subtracts the damage and
 * clamps health at zero, and at zero it disables the character's colliders. It then scales the
 * health bar to the fraction left and branches on the object's tag. For the player tag it plays
 * hit or death audio, drives Animator parameters and reports to HudScript. For the enemy tag it
 * counts one hit per attack and plays a hit reaction; on death it plays the death sound, raises
 * onDeath and may award a critical shot. Start must run before any hit, because it stores the
 * starting health as totalHealth, which the bar divides by.
 */
using UnityEngine;
using System;
using System.Collections;
public class HealthController : MonoBehaviour
{
    /// <summary>
    /// When set, superMoveEnemyCheck either removes this enemy or freezes it for the super move
    /// tutorial.
    /// </summary>
    public bool is_superMoveEnemy;
    public GameObject redHealthBar;
    public bool isWazir;
    public BloodSplatterStickMan BloodSplatter;
    int hits;
    public AudioClip hitSound, DeathSound, attackSound, attackSound2, hitVoice, strangleSound, stabSound;
    /// <summary>
    /// The starting health captured in Start; it is the denominator for the health bar scale and
    /// the total sent to the HUD.
    /// </summary>
    private float totalHealth;
    public bool canGiveBonus;
    public GameObject healthBar;
    public float health =100;
    public int DeathType;
    /// <summary>
    /// The number of separate attacks that landed on this enemy. A kill with a count of exactly 1
    /// shows the critical shot reward.
    /// </summary>
    private int hit_count;
    private GameObject HUD;
    /// <summary>
    /// Set by the first damage call during an attack and cleared in Update once
    /// Constants.is_attacking goes false, so several damage calls in one attack add only one to
    /// hit_count.
    /// </summary>
    bool is_first_hit_flow;
    private GameObject cashCollect;
    public ObjectType characterType;
    public Bonus.BonusType dropType;
    public int dropValue;
    /// <summary>
    /// Both delegates start as empty delegates, so invoking them with no subscribers does nothing
    /// instead of throwing.
    /// </summary>
    public Action<GameObject> onDeath = delegate { };
    public Action<GameObject> onHit = delegate { };
    public enum ObjectType {
		ENEMY,
		FURNITURE,
		PLAYER
	}
    private float TimeToReclaim = 5f;
    private bool isHitSound;
    /// <summary>
    /// Static, so it is shared by every instance: any playStrangledSound or playStabSound sets it,
    /// and any enemy death clears it.
    /// </summary>
    private static bool isStabbed = false;
    public AudioClip sword_clash;
    public AudioClip footsteps;
    public AudioClip snowWalk;
    /// <summary>
    /// This is zero until Start has run.
    /// </summary>
    public float TotalHealth {
        get { return totalHealth; }
    }

    private void superMoveEnemyCheck() {
        if(is_superMoveEnemy) {
            // In the super move tutorial level, once the tutorial preference is 1, the enemy is
            // deactivated. Otherwise it stays but loses its sight sprite and navigation and is put
            // in tutorial mode.
            if(Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() == 1) {
                this.gameObject.SetActive(false);
            } else {
                this.gameObject.transform.FindChild("sightviewSprite").gameObject.SetActive(false);
                this.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                this.gameObject.GetComponent<AIController>().is_tutorial = true;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        HUD = GameObject.FindGameObjectWithTag("Hud");
        cashCollect = GameObject.FindGameObjectWithTag("cash");
        is_first_hit_flow = false;
        hit_count = 0;
        totalHealth = health;

        // Range(0, 2) with integers returns 0 or 1, so half the instances use attackSound2 for
        // their whole lifetime.
        if(attackSound2 != null) {
            if (UnityEngine.Random.Range(0, 2)==0) {
                attackSound = attackSound2;
            }
        }
    }
    /// <summary>
    /// Makes sure the Wazir transformation coroutine starts at most once per instance.
    /// </summary>
    bool FirstTimeWazirTransformation = true;
    void Update()
    {
        if (!Constants.is_attacking && is_first_hit_flow == true)
        {
            is_first_hit_flow = false;
        }
    }
    /// <summary>
    /// Invoked 0.3 s after a hit voice plays, so the hit voice plays at most once per 0.3 s.
    /// </summary>
    private void DelayHitSound() {
        isHitSound = false;
    }

    public void getHitWithDamage(float damage, int DeathT, bool sound)
    {
        // The death type is recorded even when the character is already dead.
        DeathType = DeathT;
        // Once dead, further damage is ignored, so the death handling below runs only once.
        if (health <= 0)
            return;
        health -= damage;
        // For example, health 15 and damage 20 gives -5, which is clamped to 0. Colliders on this
        // object and all BoxColliders in its children are then disabled, so no further hits
        // register.
        if (health <= 0) {
            health = 0;
            if (redHealthBar)
                redHealthBar.SetActive (false);
            Collider[] colliders = gameObject.GetComponents<Collider> ();
            foreach (Collider childCollider in colliders) {
				childCollider.enabled = false;
			}
			BoxCollider[] colliders2 = gameObject.GetComponentsInChildren<BoxCollider> ();
			foreach (BoxCollider childCollider in colliders2) {
				childCollider.enabled = false;
			}
        }
        if (healthBar != null) {
            // The bar's x scale is the fraction of health left, for example 40 of 100 gives 0.4.
            healthBar.transform.localScale = new Vector3 (health / totalHealth, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
            if (health == 0) {
                // At zero, y and z are also zeroed so the bar collapses completely.
                healthBar.transform.localScale = new Vector3 (health / totalHealth, 0, 0);
                if (redHealthBar)
                    redHealthBar.SetActive (false);
            }
        }
        if (gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
            if (health > 0) {
                // With sound true the hit clip plays. With sound false the AudioSource tagged
                // "Scream" plays instead, unless it is already playing.
                if (sound) {
                    playSound (hitSound, 0.4f); //as enemies manage thier own sound so for player only
                } else
                {   
                    GameObject scream = GameObject.FindGameObjectWithTag("Scream").gameObject;
                    if(scream != null)
                    if(!scream.GetComponent<AudioSource>().isPlaying )
                    scream.GetComponent<AudioSource>().Play();
                }
                // GotHits is set here and cleared 0.1 s later by DisableHit, which pulses the
                // Animator bool.
                gameObject.GetComponentInChildren<Animator> ().SetBool ("GotHits", true);
                Invoke("DisableHit",0.1f);

            } else {
                playSound (hitSound, 0.4f);//as enemies manage thier own sound so for player only
                playSound (DeathSound, 0.4f);
                // Player death marks the controller dead, stops the attack animation, hands
                // movement to root motion and sets the Animator State to 2.
                gameObject.GetComponentInChildren<Controller3DExample> ().isDead = true;
				gameObject.GetComponentInChildren<Animator> ().SetBool ("Attacking", false);
                gameObject.GetComponentInChildren<Animator>().applyRootMotion = true;
				gameObject.GetComponentInChildren<Animator> ().SetInteger ("State", 2);
            }
            // The HUD gets the current and total health after every player hit, the fatal one
            // included.
            GameObject.FindObjectOfType<HudScript> ().onPlayerHit (health, totalHealth);
        }
        if (gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {
            if (Constants.is_attacking && is_first_hit_flow == false) {
                is_first_hit_flow = true;
                hit_count = hit_count + 1;

            }

            // Expects a GameObject named "Tutorial" that has tutorialScripts; any enemy hit hides
            // its black screen.
            if (GameObject.Find ("Tutorial").GetComponent<tutorialScripts> ().blackScreen) {
                GameObject.Find ("Tutorial").GetComponent<tutorialScripts> ().blackScreen.SetActive (false);

            }

            // The enemy's own AudioSource clip plays on every hit, fatal ones included.
            gameObject.GetComponent<AudioSource>().Play();
            // A Wazir dropping to 10 or less gets the transformation coroutine instead of the hit
            // reaction, for example when health falls to 8. If that same hit brings health to 0,
            // the death block below still runs.
            if (health <= 10 && isWazir && FirstTimeWazirTransformation) {
			    FirstTimeWazirTransformation = false;
			    StartCoroutine(GameObject.FindObjectOfType<KillBonusManager>().WazirTransformation(gameObject));
			} else if(health > 0) {
                if(onHit != null)
                onHit(this.gameObject);
                
                if(isHitSound == false) {
                    isHitSound = true;
                    playSound(hitVoice, 0.4f);
                    Invoke("DelayHitSound", 0.3f);
                }
                StartCoroutine(playHitAnimation());
            }

			if (health <= 0) {
                // With baseOffset at zero, the dying body sits at the NavMeshAgent's ground level.
                gameObject.GetComponent<NavMeshAgent>().baseOffset = 0;
                if(BloodSplatter != null) {
                    BloodSplatter.gameObject.SetActive(true);
                }
                gameObject.GetComponentInChildren <Animator>().applyRootMotion = true;
                GetComponent<AttackAnimationEventReciever>().disableWeaponObject();
                // Any death clears the shared stab flag, whichever instance set it.
                if (isStabbed == false) {
                } else {
                    isStabbed = false;
                }
                if (isHitSound == false) {
                    isHitSound = true;
                    playSound(hitVoice, 0.4f);
                    Invoke("DelayHitSound", 0.3f);
                }
                // PlayEnemyDeathSound stops the hit clip started above and then plays DeathSound.
                Invoke ("PlayEnemyDeathSound", 0);
                // Expects child objects named "Sky001" and "tutorialCollider".
                gameObject.transform.FindChild("Sky001").gameObject.SetActive(false);
                gameObject.transform.FindChild("tutorialCollider").gameObject.SetActive(false);
				DelayedDestroy ();
                // A kill landed within a single attack counts as a critical shot.
                if (hit_count == 1) {
                    StartCoroutine ("displayCriticalShot");
                }
                // In level 2, each kill advances the fight tutorial until its preference reads 1.
                if (Constants.Selected_Level == 2 && PreferenceManager.getFighttutorial () != 1) {
                	Constants.tutorialIncremental++;
                }
			}
		}
	}

    /// <summary>
    /// Plays the critical shot sound and counts the shot, then shows the banner and floats a copy
    /// of the cash text up over 1 s. It credits 10 through the HUD, and after 2 s destroys the copy
    /// and hides the banner.
    /// </summary>
    IEnumerator displayCriticalShot() {
        GameObject.FindGameObjectWithTag("CriticalShot").GetComponent<AudioSource>().Play();
        Constants.critical_shot_count++;
        HUD.GetComponent<HudScript>().CriticalShot.SetActive(true);
        GameObject inst_cash = null;
        if(cashCollect != null) {
            inst_cash = Instantiate(cashCollect);
            inst_cash.transform.position = new Vector3(214, 5812, 0);
            inst_cash.GetComponent<TextMesh>().text = "Silver 10";
            inst_cash.SetActive(true);
            LeanTween.moveLocalY(inst_cash, 6000, 1);
        }
        
        HUD.GetComponent<HudScript>().onCashPicked(10);
        yield return new WaitForSeconds(2.0f);
        this.HideCashText(inst_cash);
        HUD.GetComponent<HudScript>().CriticalShot.SetActive(false);
    }

    void HideCashText(GameObject obj) {
        Destroy(obj);
    }

    /// <summary>
    /// Stopping first cuts off the clip played at hit time, so the death clip is not mixed with it.
    /// </summary>
    private void PlayEnemyDeathSound()
    {
        gameObject.GetComponent<AudioSource>().Stop();
        playSound (DeathSound);
    }
    private void DisableHit()
    {
        gameObject.GetComponentInChildren<Animator>().SetBool("GotHits", false);
    }

    /// <summary>
    /// Sets the volume on the one shared AudioSource, so it also changes the level for later Play
    /// calls.
    /// </summary>
    private void playSound(AudioClip sound, float vol = 0.4f)
    {
        gameObject.GetComponent<AudioSource>().volume = vol;
        gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }

    /// <summary>
    /// This only raises onDeath; what happens to the object is up to the subscribers.
    /// </summary>
    private void DelayedDestroy()
    {
        onDeath(gameObject);
    }

    /// <summary>
    /// Keeps AIController.hudOverride on for 1.12 s while the GotHit trigger plays. Each hit starts
    /// its own coroutine, so with repeated hits the earliest one to finish clears the flag.
    /// </summary>
    private IEnumerator playHitAnimation() {

        this.gameObject.GetComponent<AIController>().hudOverride = true;
        gameObject.GetComponent<Animator>().SetBool("Attacking", false);
        gameObject.GetComponent<Animator>().SetTrigger("GotHit");
        yield return new WaitForSeconds(1.12f);
        this.gameObject.GetComponent<AIController>().hudOverride = false;
    }

    /// <summary>
    /// Constants.randum_number_sword is a static countdown shared across instances. When it reaches
    /// 0 the clash plays and it reloads with 5 to 34, because the integer Range excludes 35. That
    /// makes the clash play once every 6 to 35 calls.
    /// </summary>
    public void playSwordClashSound() {
        if(Constants.randum_number_sword == 0) {
            if(sword_clash != null) {
                playSound(sword_clash);
            }
            
            Constants.randum_number_sword = UnityEngine.Random.Range(5, 35);
        } else {
            Constants.randum_number_sword = Constants.randum_number_sword-1;
        }
        
    }

    /// <summary>
    /// Picks the snow clip or the normal footstep clip by Constants.is_in_snow, at full volume.
    /// </summary>
    public void playWalkSound() {
        if(Constants.is_in_snow) {
            if(snowWalk != null) {
                playSound(snowWalk, 1.0f);
            }
        } else {
            if(footsteps != null) {
                playSound(footsteps, 1.0f);
            }
        }
        
    }

    public void stopWalkingSound() {

    }

    public void playAttackSound() {
        playSound(attackSound);
    }

    public void playStrangledSound() {
        isStabbed = true;
        playSound(strangleSound);
        StartCoroutine(stopStabSound());
    }

    /// <summary>
    /// The stab clip plays 0.1 s later through StabSound, but the shared flag is set right away.
    /// </summary>
    public void playStabSound() {
        isStabbed = true;
        Invoke("StabSound", 0.1f);
    }

    private void StabSound() {
        playSound(stabSound);
        StartCoroutine(stopStabSound());
    }

    IEnumerator stopStabSound() {
        yield return new WaitForSeconds(5f);
    }
}
