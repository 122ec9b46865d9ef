/*
 * Holds a FireItemNumber set in the Inspector; Start and Update do nothing.
 */
using UnityEngine;

public class FireStuff_data : MonoBehaviour {
    public int FireItemNumber;
    private void Start() {
    }
    private void Update() {
    }
}
