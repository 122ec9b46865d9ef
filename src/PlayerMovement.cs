/*
 * Walks the character with a NavMeshAgent to target's local position, and switches to idle and
 * faces target's rotation on arrival. playWalkSound counts footstep sounds up to maxCount. Once
 * that count reaches maxCount - 1, Update disables the agent and forces the idle pose whatever the
 * distance.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    int count = 0;
    private NavMeshAgent Agent;
    [SerializeField]
    public Transform target;
    private Animator Anim;
    private bool onlyOnce = true;

    public int maxCount = 9;
    public AudioClip snowWalk;


    // Use this for initialization
    void Start()
    {
        Anim = GetComponent<Animator>();
        Anim.SetTrigger("Idle");
        Anim.SetBool ("DoWalk" , true);
        Agent = GetComponent<NavMeshAgent>();
        Agent.enabled = true;
        Agent.destination = target.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (count < maxCount - 1)
        {
            // A remainingDistance of 0 is skipped, so the stop needs a measured distance above 0
            // and below 2. onlyOnce makes it fire a single time.
            if (Agent.remainingDistance != 0 && Agent.remainingDistance < 2 && onlyOnce)
            {
                Anim.SetTrigger("Idle");
                Anim.SetBool ("DoWalk" , false);
                onlyOnce = false;
                transform.localRotation = target.localRotation;
            }
        }
        else
        {
            Agent.enabled = false;
            Anim.SetTrigger("Idle");
            Anim.SetBool ("DoWalk" , false);
            onlyOnce = false;
            transform.localRotation = target.localRotation;
        }
    }

    public void playWalkSound()
    {
        if (count < maxCount)
        {
            count++;
            if(snowWalk != null)
            {
                playSound(snowWalk);
            }
        }
    }

    void playSound(AudioClip sound)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }
}
