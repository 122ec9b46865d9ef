/*
 * One second after Start, activates arrow if Constants.Selected_Level equals any entry in levels;
 * otherwise the arrow is left as it is.
 */
using UnityEngine;

public class EnableArrow : MonoBehaviour {
    public int[] levels;
    public GameObject arrow;
    private void Start() {
        Invoke("EnableStrangle", 1f);
    }
    private void Update() {
    }
    private void EnableStrangle() {
        for (int i = 0; i < levels.Length; i++) {
            if (Constants.Selected_Level == levels[i]) {
                arrow.SetActive(true);
            }
        }
    }
}
