public class EnemyTutorial : UnityEngine.MonoBehaviour {
    private bool flag;
    private UnityEngine.GameObject obj;
    public EnemyTutorial() {
    }
    private void Start() {
        // The one-second delay also keeps Update idle, because flag is set only in Function.
        base.Invoke("Function", 1f);
    }
    private void Function() {
        obj = UnityEngine.GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
        flag = true;
        // Patrol is switched off only while the camera tutorial value is 0.
        if (PreferenceManager.getCameraTutorial() == 0) {
            obj.GetComponent<EnemyPetrol>().enabled = false;
        }
    }
    private void Update() {
        // Translate is zeroed once, when the agent is within 0.3 units of its destination.
        if (flag && obj.GetComponent<UnityEngine.NavMeshAgent>().remainingDistance < 0.3f) {
            obj.GetComponent<UnityEngine.Animator>().SetFloat("Translate", 0f);
            flag = false;
        }
    }
}
