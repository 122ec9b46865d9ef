/// <summary>
/// Walks the villain to finalPos on request, then switches to sneak idle facing the princess.
/// </summary>
public class EvilCinematicsActions : UnityEngine.MonoBehaviour {
    private UnityEngine.NavMeshAgent agent;
    public EvilCinematicsActions.Animtypes currentType;
    public UnityEngine.Animator Anim;
    public UnityEngine.GameObject finalPos;
    private PrincessCinematics princess;
    private UnityEngine.Vector3 destPos;
    public bool IsSneakIdelState;
    public UnityEngine.GameObject particles;
    public UnityEngine.GameObject evilMesh;
    public UnityEngine.GameObject evilHeadMesh;
    public UnityEngine.GameObject helBoard;
    private bool isCheck;
    public EvilCinematicsActions() {
    }
    private void Start() {
        particles.SetActive(false);
        agent = base.gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        PlayAnimation(currentType);
        // destPos starts at the agent's own position, so Update has a target before
        // MoveToFinalPosition is called.
        destPos = agent.gameObject.transform.position;
        princess = UnityEngine.Object.FindObjectOfType<PrincessCinematics>();
    }
    /// <summary>
    /// While isCheck is set and the path is ready, the destination is reassigned every frame until
    /// the agent is within 0.01 units.
    /// </summary>
    private void Update() {
        if (isCheck && !agent.pathPending) {
            if (agent.remainingDistance < 0.01f) {
                PlayAnimation(EvilCinematicsActions.Animtypes.SNEAK_IDLE);
                base.transform.LookAt(princess.gameObject.transform);
                isCheck = false;
                // Sneak idle is set here only once the destination is reached.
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
    /// The Animator state number is not the enum value. WALK, whose enum value is 2, sends 1, and
    /// SNEAK_IDLE, whose value is 1, sends 2, so never cast the enum straight to an int.
    /// </summary>
    public void PlayAnimation(EvilCinematicsActions.Animtypes type) {
        int state = 0;
        if (type == EvilCinematicsActions.Animtypes.IDLE) {
            state = 0;
        } else if (type == EvilCinematicsActions.Animtypes.WALK) {
            state = 1;
        } else if (type == EvilCinematicsActions.Animtypes.SNEAK_IDLE) {
            state = 2;
        } else if (type == EvilCinematicsActions.Animtypes.ACTION) {
            state = 3;
        }
        // Any type not listed here falls back to state 0, which is idle.
        Anim.SetInteger("state", state);
    }
    public void enableFireEffect(bool enable) {
        particles.SetActive(enable);
    }
    /// <summary>
    /// These values do not match the Animator state numbers; PlayAnimation holds that mapping.
    /// </summary>
    public enum Animtypes : int {
        IDLE = 0,
        SNEAK_IDLE = 1,
        WALK = 2,
        ACTION = 3,
    }
}
