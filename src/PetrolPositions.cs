using UnityEngine;

/// <summary>
/// Only holds a Transform list set in the Inspector. Start and Update are empty.
/// </summary>
public class PetrolPositions : MonoBehaviour {
    public Transform[] PetrolPositionsList;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
    
	}
}
