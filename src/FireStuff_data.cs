/// <summary>
/// Holds only FireItemNumber; Start and Update are empty.
/// </summary>
public class FireStuff_data : UnityEngine.MonoBehaviour {
    public int FireItemNumber;
    public FireStuff_data() {
    }
    private void Start() {
    }
    private void Update() {
    }
}
