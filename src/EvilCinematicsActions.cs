/*
 * Controls a cinematic character through its NavMeshAgent, its animator and a particle effect.
 * Start hides the particles, plays the Inspector's currentType animation and finds the
 * PrincessCinematics in the scene. MoveToFinalPosition then sends the agent to finalPos, and
 * Update keeps steering there until arrival. On arrival it switches to the sneak idle, turns
 * toward the princess and sets IsSneakIdelState. PlayAnimation and enableFireEffect can be called
 * from outside at any time.
 */
using UnityEngine;

public class EvilCinematicsActions : MonoBehaviour {
    private NavMeshAgent agent;
    public Animtypes currentType;
    public Animator Anim;
    public GameObject finalPos;
    private PrincessCinematics princess;
    private Vector3 destPos;
    public bool IsSneakIdelState;
    public GameObject particles;
    public GameObject evilMesh;
    public GameObject evilHeadMesh;
    public GameObject helBoard;
    private bool isCheck;
    private void Start() {
        particles.SetActive(false);
        agent = gameObject.GetComponent<NavMeshAgent>();
        PlayAnimation(currentType);
        destPos = agent.gameObject.transform.position;
        // Update calls LookAt on the princess at arrival, so a PrincessCinematics must exist in
        // the scene by then.
        princess = FindObjectOfType<PrincessCinematics>();
    }
    /// <summary>
    /// While isCheck is set and the path is ready, the destination is reassigned every frame until
    /// the agent is within 0.01 units.
    /// </summary>
    private void Update() {
        if (isCheck && !agent.pathPending) {
            if (agent.remainingDistance < 0.01f) {
                // Arrival clears isCheck, so the sneak idle and the turn happen once.
                // IsSneakIdelState is a public flag other scripts can read.
                PlayAnimation(Animtypes.SNEAK_IDLE);
                transform.LookAt(princess.gameObject.transform);
                isCheck = false;
                IsSneakIdelState = true;
            } else {
                agent.destination = destPos;
            }
        }
    }
    public void MoveToFinalPosition() {
        // The agent walks to finalPos's world position.
        destPos = finalPos.transform.position;
        isCheck = true;
        agent.destination = destPos;
    }
    /// <summary>
    /// Maps the enum to the animator's state integer, which is not the enum's own number: WALK (2)
    /// sends 1 and SNEAK_IDLE (1) sends 2, while IDLE and ACTION match.
    /// </summary>
    public void PlayAnimation(Animtypes type) {
        // An enum value outside the four named ones matches no branch and sends 0.
        int state = 0;
        if (type == Animtypes.IDLE) {
            state = 0;
        } else if (type == Animtypes.WALK) {
            state = 1;
        } else if (type == Animtypes.SNEAK_IDLE) {
            state = 2;
        } else if (type == Animtypes.ACTION) {
            state = 3;
        }
        Anim.SetInteger("state", state);
    }
    public void enableFireEffect(bool enable) {
        particles.SetActive(enable);
    }
    public enum Animtypes {
        IDLE = 0,
        SNEAK_IDLE = 1,
        WALK = 2,
        ACTION = 3,
    }
}
