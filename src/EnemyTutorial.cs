/*
 * After a one-second delay, finds the enemy by tag and disables its EnemyPetrol when the camera
 * tutorial preference is 0. Each frame it then polls the enemy's NavMeshAgent.
 */
using UnityEngine;

public class EnemyTutorial : MonoBehaviour {
    private bool waitingForArrival;
    private GameObject enemy;
    private void Start() {
        // The one-second delay also keeps Update idle, because waitingForArrival is set only in Function.
        Invoke("Function", 1f);
    }
    private void Function() {
        enemy = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
        waitingForArrival = true;
        if (PreferenceManager.getCameraTutorial() == 0) {
            enemy.GetComponent<EnemyPetrol>().enabled = false;
        }
    }
    private void Update() {
        // Clearing the flag means Translate is zeroed only on the first frame the agent is under
        // 0.3 units away, and the polling stops.
        if (waitingForArrival && enemy.GetComponent<NavMeshAgent>().remainingDistance < 0.3f) {
            enemy.GetComponent<Animator>().SetFloat("Translate", 0f);
            waitingForArrival = false;
        }
    }
}
