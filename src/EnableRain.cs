/*
 * One second after Start, turns on RainStrom when Constants.Selected_Level matches any entry of
 * RainLevels; nothing here ever turns it off again.
 */
using UnityEngine;

public class EnableRain : MonoBehaviour {
    public GameObject RainStrom;
    public int[] RainLevels;
    private void Start() {
        Invoke("StartRain", 1f);
    }
    private void Update() {
    }
    private void StartRain() {
        for (int i = 0; i < RainLevels.Length; i++) {
            if (Constants.Selected_Level == RainLevels[i]) {
                RainStrom.SetActive(true);
            }
        }
    }
}
