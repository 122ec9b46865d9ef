using UnityEngine;

/// <summary>
/// Has no logic. Its presence marks an object as an AI point.
/// </summary>
public class AIPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
