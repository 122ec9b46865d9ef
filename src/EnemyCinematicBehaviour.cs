/*
 * Start launches an endless coroutine that fires the TriggerAttack2 animator trigger, then waits a
 * random 0.5 to 2 seconds before repeating.
 */
using System.Collections;
using UnityEngine;

public class EnemyCinematicBehaviour : MonoBehaviour {
    public Animator anim;
    private void Start() {
        StartCoroutine(Attack());
    }
    private void Update() {
    }
    public IEnumerator Attack() {
        while (true) {
            anim.SetTrigger("TriggerAttack2");
            yield return new WaitForSeconds(Random.Range(0.5f, 2f));
        }
    }
}
