/// <summary>
/// Drives the Translate parameter from how far the object moved since the last frame, unless
/// overrideMovement is set.
/// </summary>
public class EnterExitDoor : UnityEngine.MonoBehaviour {
    private UnityEngine.Vector3 prevLocation;
    public UnityEngine.Animator Anim;
    public float movementThreshold = 1f;
    public bool overrideMovement = true;
    public EnterExitDoor() {
    }
    private void Start() {
    }
    private void Update() {
        if (!overrideMovement) {
            // This is movement per frame, not per second. For example, a step from z 0 to z 1.5
            // gives 1.5, which meets the default threshold of 1, so Translate becomes 1.
            float distance = UnityEngine.Vector3.Distance(base.gameObject.transform.position, prevLocation);
            // The first checked frame measures from prevLocation's default of the zero vector.
            prevLocation = base.gameObject.transform.position;
            if (distance >= movementThreshold) {
                Anim.SetFloat("Translate", 1f);
            } else {
                Anim.SetFloat("Translate", 0f);
            }
        }
    }
}
