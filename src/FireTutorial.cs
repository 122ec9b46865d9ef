using UnityEngine;

public class FireTutorial : MonoBehaviour {

	// Use this for initialization
    private bool isPlayer = false;	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            if(PreferenceManager.GetFireExtinguisherTutorial () != 1 && !isPlayer)
            {
                isPlayer = true;
                Constants.fireExtinguisherTutorial++;
            }
        }
    }
}
