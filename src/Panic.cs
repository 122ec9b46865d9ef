using UnityEngine;

/// <summary>
/// Has no fields, and its Start and Update are empty.
/// </summary>
public class Panic : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
        
    // Update is called once per frame
    void Update () {
    
    }
}
