using UnityEngine;

public class maintainLocalScale : MonoBehaviour {

    

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Reapplies a uniform 2.4 local scale every frame, overriding any other change to it.
        this.gameObject.transform.localScale = new Vector3(2.4f, 2.4f, 2.4f);
	}
}
