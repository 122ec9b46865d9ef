[UnityEngine.RequireComponent(typeof(UnityEngine.Animator))]
public class RootMotionScript : UnityEngine.MonoBehaviour {
    public RootMotionScript() {
    }
    /// <summary>
    /// Replaces root motion with forward travel along world z only.
    /// </summary>
    private void OnAnimatorMove() {
        UnityEngine.Animator animator = base.GetComponent<UnityEngine.Animator>();
        if (animator) {
            UnityEngine.Vector3 position = base.transform.position;
            // For example, a Runspeed of 4 with a deltaTime of 0.02 moves the object 0.08 units
            // this frame.
            position.z += animator.GetFloat("Runspeed") * UnityEngine.Time.deltaTime;
            base.transform.position = position;
        }
    }
}
