/*
 * Handles animator movement itself, pushing the object along world z by Runspeed times deltaTime;
 * e.g. 3 at 0.02 s moves 0.06.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RootMotionScript : MonoBehaviour {
    private void OnAnimatorMove() {
        Animator animator = GetComponent<Animator>();
        if (animator) {
            Vector3 position = transform.position;
            position.z += animator.GetFloat("Runspeed") * Time.deltaTime;
            transform.position = position;
        }
    }
}
