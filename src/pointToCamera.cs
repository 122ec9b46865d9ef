using UnityEngine;

public class pointToCamera : MonoBehaviour {

    // Use this for initialization
    void Start() {


    }

    // Update is called once per frame
    void Update()
    {
        // Resets world rotation to identity every frame, cancelling any parent rotation.
        gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
    }
}
