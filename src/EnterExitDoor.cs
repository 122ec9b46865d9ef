/*
 * Sets the Translate animator float to 1 or 0 from how far the object moved since the last frame,
 * only while overrideMovement is false.
 */
using UnityEngine;

public class EnterExitDoor : MonoBehaviour {
    private Vector3 prevLocation;
    public Animator Anim;
    public float movementThreshold = 1f;
    public bool overrideMovement = true;
    private void Start() {
    }
    private void Update() {
        if (!overrideMovement) {
            float distance = Vector3.Distance(gameObject.transform.position, prevLocation);
            // prevLocation starts at the origin and updates only while this branch runs, so the
            // first checked frame measures from a stale position.
            prevLocation = gameObject.transform.position;
            if (distance >= movementThreshold) {
                Anim.SetFloat("Translate", 1f);
            } else {
                Anim.SetFloat("Translate", 0f);
            }
        }
    }
}
