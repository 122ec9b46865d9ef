/*
 * After an 18-second delay, steers a civilian through a NavMeshAgent toward its target, turning to
 * face it and switching walk and idle animations by distance. Enemy weapon triggers cost one
 * health each; once health is spent, the next hit plays death and ends the game through the HUD.
 * An escape checkpoint retargets the civilian to the safe area and reports level completion, and
 * an optional health bar tracks health out of 15.
 */
using UnityEngine;

public class civillanCinematics : MonoBehaviour
{
    public AudioClip hitSound,DeathSound;
    public NavMeshAgent self;
	public bool isEscapeLevel,isKeyLevel;
    public GameObject target;
    public Animator anim;
    public GameObject safeArea;
    bool firsttime=true;
    bool checkPointReached=false;
    public float health;
    public GameObject healthBar;
    private bool isAlive = true;
    float totalHealth = 15f;
    public bool ismovingPartnerLevel;
    public bool startedFollowing=false;
    // Use this for initialization
    void Start () 
    {
        self.enabled=true;
        anim.SetInteger("State",0);
        Invoke("EnableFollowing",18);
    }
	
    void Update () 
    {
    	rigidbody.WakeUp();
        if( startedFollowing)
        {
            self.enabled=true;
    		if(self.enabled)
    			self.destination=target.transform.position;

    		// Within 2 units the civilian idles (State 0); farther away it walks (State 1).
    		if(self.remainingDistance<=2f)
    		{
    			anim.SetInteger("State",0);
    			if(safeArea==target && firsttime)
    			{
    			}
            }
    		else
    		{
    			anim.SetInteger("State",1);
    		}
			// Slerp covers a fraction 2*deltaTime of the remaining turn each frame, e.g. about
			// 0.033 at 60 fps, so facing eases in rather than snapping.
			float step=2*Time.deltaTime;
            Quaternion newRot=Quaternion.LookRotation(target.transform.position-gameObject.transform.position);
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, newRot, step);
        }
        if (healthBar != null)
        {
            // Bar width is health/15, e.g. health 6 gives 0.4.
            healthBar.transform.localScale = new Vector3(health / totalHealth, 1, 1);
            if (health == 0)
            {
                healthBar.transform.localScale = new Vector3(health / totalHealth, 0, 0);
            }
        }
	}
	
    void OnTriggerEnter(Collider collision) 
	{     
        if (collision.gameObject.tag == Constants.TANK3D_TAG_ENEMY_WEAPON)
        {
            // A hit only kills when health is already 0 or below, so a civilian starting at 3 dies
            // on the fourth hit.
            if (health <= 0)
            {
                // isAlive starts true and is cleared here, so the death sounds and game over run
                // once.
                if (isAlive)
                {
                    playSound(hitSound);
                    playSound(DeathSound);
                    isAlive = false;
                    anim.SetInteger("State", 2);
                    GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>().gameOver();
                    ismovingPartnerLevel = false;
                }
            }
            else
            {
                playSound(hitSound);
                anim.SetBool("GotHit", true);
                health--;
                self.enabled = true;
            }
        }
        if(collision.gameObject.tag==Constants.TANK3D_TAG_ESCAPE_CHECKPOINT)
        {
            reachSafeArea();
        }    
	}
    public void reachSafeArea()
    {
        checkPointReached=true;
        target=safeArea;
        GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>().lvlComplete(true);
    }    
	void playSound(AudioClip sound)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(sound);    		
    }
    public void EnableFollowing()
    {
        startedFollowing = true;
    }
}
