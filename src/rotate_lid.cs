/*
 * Swings the pivot object about Y to angle over time seconds when the player enters this trigger,
 * and back to 0 when the player leaves it.
 */
using UnityEngine;

public class rotate_lid : MonoBehaviour {

    public GameObject pivot;

    public float angle, time;

    // Use this for initialization
    void Start() {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            LeanTween.rotateY(pivot, angle, time);
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            LeanTween.rotateY(pivot, 0, time);
        }
    }
}
