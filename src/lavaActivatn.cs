using UnityEngine;

public class lavaActivatn : MonoBehaviour {

    public int level;
    // Use this for initialization
    void Start () {
        // One second after start, the collider is enabled, but only on the matching level.
        Invoke("active_lava", 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void active_lava()
    {
        if(Constants.Selected_Level==level)
        this.gameObject.GetComponent<Collider>().enabled = true;
    }
}
