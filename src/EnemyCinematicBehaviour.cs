public class EnemyCinematicBehaviour : UnityEngine.MonoBehaviour {
    public UnityEngine.Animator anim;
    public EnemyCinematicBehaviour() {
    }
    private void Start() {
        base.StartCoroutine(Attack());
    }
    private void Update() {
    }
    /// <summary>
    /// Fires TriggerAttack2 forever at random gaps; it stops only when the coroutine is stopped.
    /// </summary>
    public System.Collections.IEnumerator Attack() {
        while (true) {
            anim.SetTrigger("TriggerAttack2");
            // The gap is a random float from 0.5 to 2 seconds.
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.5f, 2f));
        }
    }
}
